// Stand-in for the maker's Infragistics.Win UIElementButtonStyle: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>Looks of buttons.</summary>
	public enum UIElementButtonStyle
	{
		Default = 0,
		Flat,
		FlatBorderless,
		Button3D,
		WindowsXPButton,
		WindowsXPToolbarButton,
	}
}
