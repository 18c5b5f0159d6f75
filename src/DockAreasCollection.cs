using System;
using System.Collections;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The dock areas of a manager. Once bound to the manager, adding an area has the manager
	/// build its controls and removing one destroys them.
	/// </summary>
	[Serializable]
	public class DockAreasCollection : ICollection, ISerializable
	{
		#region Member Variables

		private ArrayList list = new ArrayList();

		private UltraDockManager manager;
		private bool disposed;

		#endregion // Member Variables

		#region Events

		/// <summary>
		/// Occurs when a dock area is added or removed.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		#endregion // Events

		#region Constructors and Serialization

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public DockAreasCollection()
		{
		}

		/// <summary>
		/// Restores the dock areas written by <see cref="GetObjectData"/>.
		/// </summary>
		protected DockAreasCollection( SerializationInfo info, StreamingContext context )
		{
			DockablePanesCollection.ReadItems( info, this.list );
		}

		/// <summary>
		/// Writes the dock areas.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			DockablePanesCollection.WriteItems( info, this.list );
		}

		#endregion // Constructors and Serialization

		#region Properties

		/// <summary>
		/// The number of dock areas.
		/// </summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>
		/// The dock area at the index.
		/// </summary>
		public DockAreaPane this[ int index ]
		{
			get { return (DockAreaPane)this.list[ index ]; }
		}

		/// <summary>
		/// True after <see cref="Dispose"/>.
		/// </summary>
		public bool Disposed
		{
			get { return this.disposed; }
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
		/// Binds the collection and its dock areas to a manager.
		/// </summary>
		public void InitControl( UltraDockManager manager )
		{
			this.manager = manager;

			foreach ( DockAreaPane area in this.list )
				area.InitControl( manager );
		}

		/// <summary>
		/// Adds the dock area at the end.
		/// </summary>
		public void Add( DockAreaPane pane )
		{
			this.Insert( pane, this.list.Count );
		}

		/// <summary>
		/// Inserts the dock area at the index.
		/// </summary>
		public void Insert( DockAreaPane pane, int index )
		{
			if ( pane == null )
				throw new ArgumentNullException( "pane" );

			if ( this.list.Contains( pane ) )
				return;

			this.list.Insert( Math.Max( 0, Math.Min( index, this.list.Count ) ), pane );

			if ( this.manager != null )
				pane.InitControl( this.manager );

			this.NotifyPropChange();

			if ( this.manager != null && pane.LiveManager != null )
			{
				this.manager.PaneAdded( pane );
				pane.ResumeLayout();
			}
		}

		/// <summary>
		/// Removes the dock area, destroying its controls.
		/// </summary>
		public void Remove( DockAreaPane pane )
		{
			if ( pane == null || !this.list.Contains( pane ) )
				return;

			this.list.Remove( pane );
			this.NotifyPropChange();

			if ( this.manager == null )
				return;

			this.manager.PaneRemoved( pane );
			pane.InitControl( null );
		}

		/// <summary>
		/// Removes every dock area.
		/// </summary>
		public void Clear()
		{
			for ( int i = this.list.Count - 1; i >= 0; i-- )
				this.Remove( (DockAreaPane)this.list[ i ] );
		}

		/// <summary>
		/// The index of the dock area, or -1.
		/// </summary>
		public int IndexOf( DockAreaPane pane )
		{
			return this.list.IndexOf( pane );
		}

		/// <summary>
		/// True when the collection holds the dock area.
		/// </summary>
		public bool Contains( DockAreaPane pane )
		{
			return this.list.Contains( pane );
		}

		/// <summary>
		/// Marks the collection as no longer used.
		/// </summary>
		public void Dispose()
		{
			this.disposed = true;
		}

		/// <summary>
		/// Enumerates the dock areas.
		/// </summary>
		public DockAreaPaneEnumerator GetEnumerator()
		{
			return new DockAreaPaneEnumerator( this.list.ToArray() );
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		void ICollection.CopyTo( Array array, int index )
		{
			this.list.CopyTo( array, index );
		}

		private void NotifyPropChange()
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( handler != null )
				handler( new PropChangeInfo( this, PropertyIds.DockAreas, null ) );
		}

		#endregion // Methods
	}
}
