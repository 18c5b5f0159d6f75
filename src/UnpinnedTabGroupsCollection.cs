using System;
using System.Collections;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The tab groups (<see cref="UnpinnedTabManager"/>s) of an <see cref="UnpinnedTabArea"/>.
	/// </summary>
	internal class UnpinnedTabGroupsCollection : IEnumerable
	{
		#region Member Variables

		private ArrayList list = new ArrayList();

		#endregion // Member Variables

		#region Properties

		/// <summary>The number of tab groups.</summary>
		internal int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The tab group at the index.</summary>
		internal UnpinnedTabManager this[ int index ]
		{
			get { return (UnpinnedTabManager)this.list[ index ]; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the tab group of the group pane, or null.
		/// </summary>
		internal TabManagerBase TabInfoFromPane( DockableGroupPane pane )
		{
			foreach ( UnpinnedTabManager manager in this.list )
			{
				if ( manager.Group == pane )
					return manager;
			}

			return null;
		}

		internal void Add( UnpinnedTabManager manager )
		{
			this.list.Add( manager );
		}

		internal void Remove( UnpinnedTabManager manager )
		{
			this.list.Remove( manager );
		}

		/// <summary>Enumerates the tab groups.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		#endregion // Methods
	}
}
