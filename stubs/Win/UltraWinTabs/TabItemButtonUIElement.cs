// Stand-in for the maker's Infragistics.Win.UltraWinTabs TabItemButtonUIElement: a small working replacement (called members only).
namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>A button shown beside or on tabs (scroll, close...).</summary>
	public class TabItemButtonUIElement : UIElement
	{
		/// <summary>Creates the button inside <paramref name="parent"/>.</summary>
		public TabItemButtonUIElement(UIElement parent) : base(parent) { }
	}
}
