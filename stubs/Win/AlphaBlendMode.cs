// Stand-in for the maker's Infragistics.Win AlphaBlendMode: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>How alpha blending is done.</summary>
	public enum AlphaBlendMode
	{
		Disabled = 0,
		Optimized = 1,
		Standard = 2,
	}
}
