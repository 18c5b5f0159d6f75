// Stand-in for the maker's Infragistics.Win IImageListProvider: a small working replacement (called members only).
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>An object offering an image list.</summary>
	public interface IImageListProvider
	{
		/// <summary>The image list, or null.</summary>
		ImageList ImageList { get; }
	}
}
