// Stand-in for the maker's Infragistics.Win IUltraControlElement: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>A control drawn by an element tree.</summary>
	public interface IUltraControlElement
	{
		/// <summary>The root element of the control.</summary>
		ControlUIElementBase MainUIElement { get; }
	}
}
