// Stand-in for the maker's Infragistics.Win XPThemes: a small working replacement (called members only).
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Infragistics.Win
{
	/// <summary>What the system offers for themed (visual style) drawing.</summary>
	public static class XPThemes
	{
		/// <summary>True when the operating system supports visual styles.</summary>
		public static bool ThemesSupported => VisualStyleInformation.IsSupportedByOS;

		/// <summary>True when the application draws its controls with visual styles.</summary>
		public static bool AppControlsThemeThemed => Application.RenderWithVisualStyles;

		/// <summary>True when the user has visual styles switched on.</summary>
		public static bool IsThemeActive => VisualStyleInformation.IsEnabledByUser;
	}
}
