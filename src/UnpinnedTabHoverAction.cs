namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Action taken when the mouse hovers over an unpinned tab.
	/// </summary>
	public enum UnpinnedTabHoverAction
	{
		/// <summary>Resolves to Flyout.</summary>
		Default,
		/// <summary>The pane flies out.</summary>
		Flyout,
		/// <summary>Nothing happens; the tab must be clicked.</summary>
		None
	}
}
