/*
 * DockEventManager sizes its counts by the member count and indexes them by value, so only members
 * numbered from zero below that count are tracked.
 */
namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Identifies the events of the <see cref="UltraDockManager"/>.
	/// </summary>
	public enum DockManagerEventIds
	{
		AfterDockChange,
		AfterHideFlyout,
		AfterPaneButtonClick,
		AfterSplitterDrag,
		AfterToggleDockState,
		BeforeDockChange,
		BeforeDockChangeStart,
		BeforePaneButtonClick,
		BeforeShowFlyout,
		BeforeSplitterDrag,
		BeforeToggleDockState,
		DoubleClickSplitterBar,
		InitializePane,
		MouseEnterElement,
		MouseLeaveElement,
		PaneActivate,
		PaneDeactivate
	}
}
