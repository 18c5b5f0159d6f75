namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Area of a pane that is hot tracked.
	/// </summary>
	public enum HotTrackPaneArea
	{
		/// <summary>No area.</summary>
		None,
		/// <summary>The caption.</summary>
		Caption,
		/// <summary>The tab.</summary>
		Tab,
		/// <summary>The header of a sliding group.</summary>
		SlidingGroup
	}
}
