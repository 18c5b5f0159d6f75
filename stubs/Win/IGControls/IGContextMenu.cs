// Stand-in for the maker's Infragistics.Win.IGControls IGContextMenu: a small working replacement (called members only).
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	/// <summary>A context menu; everything is done by <see cref="ContextMenu"/>.</summary>
	public class IGContextMenu : ContextMenu
	{
		/// <summary>Creates an empty context menu.</summary>
		public IGContextMenu() { }
	}
}
