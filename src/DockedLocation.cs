namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Location of a dock area.
	/// </summary>
	public enum DockedLocation
	{
		/// <summary>Docked to the left side.</summary>
		DockedLeft,
		/// <summary>Docked to the right side.</summary>
		DockedRight,
		/// <summary>Docked to the top side.</summary>
		DockedTop,
		/// <summary>Docked to the bottom side.</summary>
		DockedBottom,
		/// <summary>Floating in its own window.</summary>
		Floating
	}
}
