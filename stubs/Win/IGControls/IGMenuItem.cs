// Stand-in for the maker's Infragistics.Win.IGControls IGMenuItem: a small working replacement (called members only).
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	/// <summary>A menu item; everything is done by <see cref="MenuItem"/>.</summary>
	public class IGMenuItem : MenuItem
	{
		/// <summary>Creates an empty menu item.</summary>
		public IGMenuItem() { }
	}
}
