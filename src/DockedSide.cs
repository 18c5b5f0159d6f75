namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Side of the host control.
	/// </summary>
	public enum DockedSide
	{
		/// <summary>The left side.</summary>
		Left = 0,
		/// <summary>The right side.</summary>
		Right = 1,
		/// <summary>The top side.</summary>
		Top = 2,
		/// <summary>The bottom side.</summary>
		Bottom = 3
	}
}
