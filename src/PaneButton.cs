namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Caption buttons of a pane.
	/// </summary>
	public enum PaneButton
	{
		/// <summary>The close button.</summary>
		Close,
		/// <summary>The pin button.</summary>
		Pin,
		/// <summary>The maximize button.</summary>
		Maximize,
		/// <summary>The minimize button.</summary>
		Minimize
	}
}
