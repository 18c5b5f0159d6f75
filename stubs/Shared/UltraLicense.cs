// Stand-in for the maker's Infragistics.Shared UltraLicense: a small working replacement (called members only).
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>Base of the licences a licensed component may hold. The stand-in provider never creates one.</summary>
	public abstract class UltraLicense : License
	{
	}
}
