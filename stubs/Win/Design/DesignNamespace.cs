// Stand-in for the maker's Infragistics.Win.Design namespace: src only imports it, so it merely has to exist.
namespace Infragistics.Win.Design
{
	// A namespace exists only while it holds a type: this empty marker is all it needs.
	internal static class DesignNamespace
	{
	}
}
