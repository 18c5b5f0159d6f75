// Stand-in for the maker's Infragistics.Shared.Collections namespace: src only imports it, so it merely has to exist.
namespace Infragistics.Shared.Collections
{
	// A namespace exists only while it holds a type: this empty marker is all it needs.
	internal static class CollectionsNamespace
	{
	}
}
