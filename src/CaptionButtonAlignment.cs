namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Side of the pane caption on which the caption buttons are placed.
	/// </summary>
	public enum CaptionButtonAlignment
	{
		/// <summary>The buttons are placed at the start of the caption.</summary>
		Near,
		/// <summary>The buttons are placed at the end of the caption.</summary>
		Far
	}
}
