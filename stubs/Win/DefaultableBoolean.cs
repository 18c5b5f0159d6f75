// Stand-in for the maker's Infragistics.Win DefaultableBoolean: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>A boolean that may be left to its default.</summary>
	public enum DefaultableBoolean
	{
		Default = 0,
		True = 1,
		False = 2,
	}
}
