// Stand-in for the maker's Infragistics.Win.UltraWinTabs ITabItem: a small working replacement (called members only).
namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>An item shown as a tab.</summary>
	public interface ITabItem
	{
		/// <summary>The text shown on the tab.</summary>
		string Text { get; }
	}
}
