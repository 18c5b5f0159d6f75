// Stand-in for the maker's Infragistics.Win.UltraWinTabs TabRowUIElement: a small working replacement (called members only).
namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>The element holding a row of tab elements.</summary>
	public class TabRowUIElement : UIElement
	{
		/// <summary>Creates the row inside <paramref name="parent"/>.</summary>
		public TabRowUIElement(UIElement parent) : base(parent) { }
	}
}
