namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Manner in which the dock areas are positioned within the host control.
	/// </summary>
	public enum DockAreaLayoutStyle
	{
		/// <summary>The last docked dock area fills the rest of the host control.</summary>
		Standard,
		/// <summary>Every dock area stays docked to its edge.</summary>
		None
	}
}
