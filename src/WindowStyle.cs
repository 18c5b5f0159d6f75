namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Overall look of the panes.
	/// </summary>
	public enum WindowStyle
	{
		/// <summary>Visual Studio .NET look.</summary>
		VSNet,
		/// <summary>Visual C++ 6 look.</summary>
		VC6,
		/// <summary>Windows look.</summary>
		Windows
	}
}
