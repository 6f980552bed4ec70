using UndoHistory;

namespace Leadtools.Annotations.Automation
{
	/// <summary>
	/// Class that holds an AnnAutomation undo/redo object.
	/// </summary>
	public class AnnAutomationUndoRedoObject
	{
		/// <summary>
		/// Internal constructor: only code inside this assembly can create instances; callers
		/// elsewhere receive them ready-made.
		/// </summary>
		internal AnnAutomationUndoRedoObject()
		{
		}

		#region Accessors and Properties

		// Actual object
		private UndoManager _undoRedo;
		/// <summary>
		/// Internal accessor, so the stored UndoManager is visible only within this assembly.
		/// </summary>
		internal UndoManager UndoRedo
		{
			get { return _undoRedo; }
			set { _undoRedo = value; }
		}

		#endregion
	}
}
