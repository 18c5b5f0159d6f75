namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Property page of the dock manager's panes.
	/// </summary>
	public class DockablePanesPropertyPage
	{
		// Only the UltraPropertyPage attribute of UltraDockManager names this type.
	}
}
