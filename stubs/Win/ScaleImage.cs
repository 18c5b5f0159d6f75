// Stand-in for the maker's Infragistics.Win ScaleImage: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>When images are scaled to the space given to them.</summary>
	public enum ScaleImage
	{
		Never = 0,
		OnlyWhenNeeded = 1,
		Always = 2,
	}
}
