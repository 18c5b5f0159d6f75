// Stand-in for the maker's Infragistics.Win DrawUtility: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>Drawing helpers.</summary>
	public static class DrawUtility
	{
		/// <summary>In flat mode, 3D border styles become <see cref="UIElementBorderStyle.Solid"/>; otherwise the style is returned.</summary>
		public static UIElementBorderStyle AdjustBorderStyle(UIElementBorderStyle borderStyle, bool flatMode)
		{
			if (!flatMode)
				return borderStyle;

			switch (borderStyle)
			{
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.InsetSoft:
				case UIElementBorderStyle.RaisedSoft:
				case UIElementBorderStyle.Etched:
					return UIElementBorderStyle.Solid;
				default:
					return borderStyle;
			}
		}

		/// <summary>In flat mode, 3D and themed button styles become flat ones; otherwise the style is returned.</summary>
		public static UIElementButtonStyle AdjustedButtonStyle(UIElementButtonStyle buttonStyle, bool flatMode)
		{
			if (!flatMode)
				return buttonStyle;

			switch (buttonStyle)
			{
				case UIElementButtonStyle.Button3D:
				case UIElementButtonStyle.WindowsXPButton:
					return UIElementButtonStyle.Flat;
				case UIElementButtonStyle.WindowsXPToolbarButton:
					return UIElementButtonStyle.FlatBorderless;
				default:
					return buttonStyle;
			}
		}
	}
}
