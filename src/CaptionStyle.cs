namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Look of the pane captions.
	/// </summary>
	public enum CaptionStyle
	{
		/// <summary>Resolved from the <see cref="UltraDockManager.WindowStyle"/>.</summary>
		Default,
		/// <summary>Visual Studio .NET captions.</summary>
		VSNet,
		/// <summary>Visual C++ 6 captions.</summary>
		VC6,
		/// <summary>Windows captions.</summary>
		Windows
	}
}
