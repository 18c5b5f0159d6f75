namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Arrangement of the child panes of a group.
	/// </summary>
	public enum ChildPaneStyle
	{
		/// <summary>Side by side.</summary>
		HorizontalSplit,
		/// <summary>Stacked.</summary>
		VerticalSplit,
		/// <summary>One pane visible at a time, chosen with tabs.</summary>
		TabGroup,
		/// <summary>One pane open at a time, the others shown as headers.</summary>
		SlidingGroup
	}
}
