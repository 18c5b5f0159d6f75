// Stand-in for the maker's Infragistics.Win UIElementEventHandler: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>Handles an event about an element.</summary>
	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
