using System;
using System.Collections;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The panes of a <see cref="DockableGroupPane"/>. Adding a pane makes the group its parent;
	/// once the group's dock area belongs to a manager, the manager builds or removes the pane's
	/// controls.
	/// </summary>
	[Serializable]
	public class DockablePanesCollection : ICollection, ISerializable
	{
		#region Member Variables

		private ArrayList list = new ArrayList();
		private DockableGroupPane owner;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the collection of the group.
		/// </summary>
		public DockablePanesCollection( DockableGroupPane owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Restores the panes written by <see cref="GetObjectData"/>; the group sets itself as
		/// the owner in <see cref="DockableGroupPane.RestoreHandlers"/>.
		/// </summary>
		protected DockablePanesCollection( SerializationInfo info, StreamingContext context )
		{
			ReadItems( info, this.list );
		}

		/// <summary>
		/// Writes the panes.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			WriteItems( info, this.list );
		}

		/// <summary>
		/// Writes the items as Item0, Item1...
		/// </summary>
		internal static void WriteItems( SerializationInfo info, ArrayList items )
		{
			for ( int i = 0; i < items.Count; i++ )
				Utils.SerializeProperty( info, "Item" + i, items[ i ] );
		}

		/// <summary>
		/// Reads the items written by <see cref="WriteItems"/>, in their order.
		/// </summary>
		internal static void ReadItems( SerializationInfo info, ArrayList items )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Name.StartsWith( "Item" ) )
					items.Add( entry.Value );
			}
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The group whose panes these are.
		/// </summary>
		public DockableGroupPane Owner
		{
			get { return this.owner; }
			internal set { this.owner = value; }
		}

		/// <summary>
		/// The number of panes.
		/// </summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>
		/// The pane at the index.
		/// </summary>
		public DockablePaneBase this[ int index ]
		{
			get { return (DockablePaneBase)this.list[ index ]; }
		}

		/// <summary>
		/// The pane with the key, or null.
		/// </summary>
		public DockablePaneBase this[ string key ]
		{
			get
			{
				foreach ( DockablePaneBase pane in this.list )
				{
					if ( pane.Key == key )
						return pane;
				}

				return null;
			}
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this.list.SyncRoot; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds the pane at the end.
		/// </summary>
		public void Add( DockablePaneBase pane )
		{
			this.Insert( pane, this.list.Count );
		}

		/// <summary>
		/// Adds the panes at the end.
		/// </summary>
		public void AddRange( DockablePaneBase[] panes )
		{
			if ( panes == null )
				throw new ArgumentNullException( "panes" );

			foreach ( DockablePaneBase pane in panes )
				this.Add( pane );
		}

		/// <summary>
		/// Inserts the pane at the index (taking it out of its former group).
		/// </summary>
		public void Insert( DockablePaneBase pane, int index )
		{
			if ( pane == null )
				throw new ArgumentNullException( "pane" );

			if ( pane is DockAreaPane )
				throw new ArgumentException( "A dock area cannot be placed in another pane.", "pane" );

			for ( DockablePaneBase p = this.owner; p != null; p = p.Parent )
			{
				if ( p == pane )
					throw new ArgumentException( "A pane cannot be placed inside itself.", "pane" );
			}

			if ( pane.Parent != null )
				pane.Parent.Panes.Remove( pane );

			index = Math.Max( 0, Math.Min( index, this.list.Count ) );
			this.list.Insert( index, pane );
			pane.SetParent( this.owner );
			pane.OnParentChanged();

			this.OnChanged( pane, true );
		}

		/// <summary>
		/// Removes the pane.
		/// </summary>
		public void Remove( DockablePaneBase pane )
		{
			int index = this.list.IndexOf( pane );

			if ( index < 0 )
				return;

			this.list.RemoveAt( index );
			pane.SetParent( null );

			this.OnChanged( pane, false );
		}

		/// <summary>
		/// Removes every pane.
		/// </summary>
		public void Clear()
		{
			for ( int i = this.list.Count - 1; i >= 0; i-- )
				this.Remove( (DockablePaneBase)this.list[ i ] );
		}

		/// <summary>
		/// The index of the pane, or -1.
		/// </summary>
		public int IndexOf( DockablePaneBase pane )
		{
			return this.list.IndexOf( pane );
		}

		/// <summary>
		/// True when the collection holds the pane.
		/// </summary>
		public bool Contains( DockablePaneBase pane )
		{
			return this.list.Contains( pane );
		}

		/// <summary>
		/// Copies the panes to an array.
		/// </summary>
		public DockablePaneBase[] ToArray()
		{
			return (DockablePaneBase[])this.list.ToArray( typeof( DockablePaneBase ) );
		}

		/// <summary>
		/// Enumerates the panes.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		void ICollection.CopyTo( Array array, int index )
		{
			this.list.CopyTo( array, index );
		}

		/// <summary>
		/// Reports the change and, while the group's dock area is laid out by a manager and no
		/// pane is being moved by it, has the manager build or remove the pane's controls.
		/// </summary>
		private void OnChanged( DockablePaneBase pane, bool added )
		{
			this.owner.NotifyPropChange( DockablePaneBase.PanePropIds.Panes );

			UltraDockManager m = this.owner.LiveManager;

			if ( m == null || this.owner.IsBeingRepositioned || pane.IsBeingRepositioned )
				return;

			if ( added )
				m.PaneAdded( pane );
			else
				m.PaneRemoved( pane );

			DockAreaPane area = this.owner.DockAreaPane;

			if ( area != null )
				area.ResumeLayout();
		}

		#endregion // Methods
	}
}
