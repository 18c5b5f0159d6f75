// Stand-in for the maker's Infragistics.Win PropertyChangedEventHandler: a small working replacement (called members only).
namespace Infragistics.Win
{
	/// <summary>Handles a component's PropertyChanged event.</summary>
	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
}
