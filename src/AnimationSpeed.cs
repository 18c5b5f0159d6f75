namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Speed of the flyout animation of unpinned panes.
	/// </summary>
	public enum AnimationSpeed
	{
		/// <summary>Standard animation.</summary>
		StandardSpeed
	}
}
