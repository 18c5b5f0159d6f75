// Stand-in for the maker's Infragistics.Shared SubObjectPropChangeEventHandler: a small working replacement (called members only).
namespace Infragistics.Shared
{
	/// <summary>Handles a property change reported by a sub object.</summary>
	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);
}
