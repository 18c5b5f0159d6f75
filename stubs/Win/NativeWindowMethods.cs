// Stand-in for the maker's Infragistics.Win NativeWindowMethods: a small working replacement (called members only).
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Helpers that reach below the managed controls.</summary>
	public static class NativeWindowMethods
	{
		/// <summary>
		/// Makes a tree view rebuild its tooltip window (needed after it moved to another parent window)
		/// by switching its node tooltips off and on again.
		/// </summary>
		public static void ResetTreeTooltips(TreeView treeView)
		{
			if (treeView == null || treeView.IsDisposed || !treeView.ShowNodeToolTips)
				return;

			treeView.ShowNodeToolTips = false;
			treeView.ShowNodeToolTips = true;
		}
	}
}
