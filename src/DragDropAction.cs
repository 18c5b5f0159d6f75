namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Drag and drop notification received by a dock control.
	/// </summary>
	public enum DragDropAction
	{
		/// <summary>Data entered the control.</summary>
		DragEnter,
		/// <summary>Data moved over the control.</summary>
		DragOver,
		/// <summary>Data left the control.</summary>
		DragLeave,
		/// <summary>Data was dropped on the control.</summary>
		DragDrop
	}
}
