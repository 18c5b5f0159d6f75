namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Style of the indicator shown while a pane is dragged.
	/// </summary>
	public enum DragWindowStyle
	{
		/// <summary>A reversible outline of the drop rectangle.</summary>
		Outline,
		/// <summary>A semi-transparent layered window.</summary>
		LayeredWindow
	}
}
