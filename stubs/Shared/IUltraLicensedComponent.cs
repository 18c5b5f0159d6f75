// Stand-in for the maker's Infragistics.Shared IUltraLicensedComponent: a small working replacement (called members only).
namespace Infragistics.Shared
{
	/// <summary>A component that exposes the licence it was validated with.</summary>
	public interface IUltraLicensedComponent
	{
		/// <summary>The licence, or null when none was granted.</summary>
		UltraLicense License { get; }
	}
}
