// Stand-in for the maker's Infragistics.Win.UltraWinTabs TabStyle: a small working replacement (called members only).
namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>Looks of tabs.</summary>
	public enum TabStyle
	{
		Default = 0,
		Standard,
		Flat,
		PropertyPage,
		VisualStudio,
		VSNet,
		VSNetAlternate,
	}
}
