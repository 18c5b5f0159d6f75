namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Images of the caption buttons; the values index the image cache, so they run from 0 without gaps.
	/// </summary>
	public enum PaneButtonImage
	{
		Close,
		VCClose,
		Maximize,
		Minimize,
		Restore,
		Pin,
		Unpin,
		VCExpandUp,
		VCExpandDown,
		VCExpandLeft,
		VCExpandRight
	}
}
