// Stand-in for the maker's Infragistics.Win BasePropIds: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>Property ids raised by the base classes of this assembly (component base, appearances collection).</summary>
	public enum BasePropIds
	{
		Cursor,
		SupportThemes,
		FlatMode,
		AlphaBlendMode,
		Visible,
		Enabled,
		Add,
		Item,
	}
}
