namespace MarkupToPDF.Controls.Common
{
	/// <summary>
	/// Fill mode for shapes: none, solid fill, hatch, check or X.
	/// </summary>
	public enum PaintSet
	{
		None,
		Fill,
		Hatch,
		Check,
		X
	}
}
