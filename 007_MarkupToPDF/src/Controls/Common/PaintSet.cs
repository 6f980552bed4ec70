namespace MarkupToPDF.Controls.Common
{
	/// <summary>
	/// Fill mode for shapes: none, solid fill or hatch.
	/// </summary>
	public enum PaintSet
	{
		None,
		Fill,
		Hatch
	}
}
