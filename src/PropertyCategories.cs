using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Groups of pane properties copied by InitializeFrom.
	/// </summary>
	[Flags]
	public enum PropertyCategories
	{
		/// <summary>No property.</summary>
		None = 0,
		/// <summary>The pane settings.</summary>
		Settings = 1,
		/// <summary>The sizes.</summary>
		Size = 2,
		/// <summary>The texts.</summary>
		Text = 4,
		/// <summary>Every property.</summary>
		All = Settings | Size | Text
	}
}
