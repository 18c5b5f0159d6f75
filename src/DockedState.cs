namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Docked state of a pane.
	/// </summary>
	public enum DockedState
	{
		/// <summary>The pane is not in a dock area.</summary>
		None,
		/// <summary>The pane is docked.</summary>
		Docked,
		/// <summary>The pane is floating.</summary>
		Floating
	}
}
