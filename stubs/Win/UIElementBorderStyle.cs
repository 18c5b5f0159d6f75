// Stand-in for the maker's Infragistics.Win UIElementBorderStyle: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>Border styles of elements.</summary>
	public enum UIElementBorderStyle
	{
		Default = 0,
		None,
		Solid,
		Inset,
		Raised,
		Dotted,
		Dashed,
		RaisedSoft,
		InsetSoft,
		Etched,
	}
}
