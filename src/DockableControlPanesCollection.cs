using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Every <see cref="DockableControlPane"/> of a manager, wherever it is. Removing a pane
	/// takes it out of the manager; changes of the panes are reported with the pane's change as
	/// the trigger.
	/// </summary>
	[Serializable]
	public class DockableControlPanesCollection : ICollection, ISerializable
	{
		#region Member Variables

		private ArrayList list = new ArrayList();

		private UltraDockManager manager;
		private bool disposed;

		#endregion // Member Variables

		#region Events

		/// <summary>
		/// Occurs when the collection or one of its panes changes.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		#endregion // Events

		#region Constructors and Serialization

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public DockableControlPanesCollection()
		{
		}

		/// <summary>
		/// Restores the panes written by <see cref="GetObjectData"/>.
		/// </summary>
		protected DockableControlPanesCollection( SerializationInfo info, StreamingContext context )
		{
			DockablePanesCollection.ReadItems( info, this.list );
		}

		/// <summary>
		/// Writes the panes.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			DockablePanesCollection.WriteItems( info, this.list );
		}

		#endregion // Constructors and Serialization

		#region Properties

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
		public DockableControlPane this[ int index ]
		{
			get { return (DockableControlPane)this.list[ index ]; }
		}

		/// <summary>
		/// The pane with the key, or null.
		/// </summary>
		public DockableControlPane this[ string key ]
		{
			get
			{
				foreach ( DockableControlPane pane in this.list )
				{
					if ( pane.Key == key )
						return pane;
				}

				return null;
			}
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
		/// Binds the collection and its panes to a manager.
		/// </summary>
		public void InitControl( UltraDockManager manager )
		{
			this.manager = manager;

			foreach ( DockableControlPane pane in this.list )
			{
				pane.InitControl( manager );
				this.Hook( pane );
			}
		}

		/// <summary>
		/// Adds the pane.
		/// </summary>
		public void Add( DockableControlPane pane )
		{
			if ( pane == null )
				throw new ArgumentNullException( "pane" );

			if ( this.list.Contains( pane ) )
				return;

			this.list.Add( pane );
			this.Hook( pane );

			if ( this.manager != null )
				pane.InitControl( this.manager );

			this.NotifyPropChange( PropertyIds.ControlPanes, null );
		}

		/// <summary>
		/// Removes the pane from the collection and the manager.
		/// </summary>
		public void Remove( DockableControlPane pane )
		{
			if ( pane == null || !this.list.Contains( pane ) )
				return;

			this.list.Remove( pane );
			pane.SubObjectPropChanged -= this.OnPanePropChanged;

			if ( this.manager != null )
				this.manager.ControlPaneRemoved( pane );

			this.NotifyPropChange( PropertyIds.ControlPaneRemoved, null );
		}

		/// <summary>
		/// Removes every pane from the collection and the manager.
		/// </summary>
		public void Clear()
		{
			DockableControlPane[] panes = (DockableControlPane[])this.list.ToArray( typeof( DockableControlPane ) );

			this.list.Clear();

			foreach ( DockableControlPane pane in panes )
			{
				pane.SubObjectPropChanged -= this.OnPanePropChanged;

				if ( this.manager != null )
					this.manager.ControlPaneRemoved( pane );
			}

			this.NotifyPropChange( PropertyIds.ControlPaneClear, null );
		}

		/// <summary>
		/// True when the collection holds the pane, or a pane of the control.
		/// </summary>
		public bool Contains( object paneOrControl )
		{
			Control control = paneOrControl as Control;

			if ( control == null )
				return paneOrControl != null && this.list.Contains( paneOrControl );

			foreach ( DockableControlPane pane in this.list )
			{
				if ( pane.Control == control )
					return true;
			}

			return false;
		}

		/// <summary>
		/// The index of the pane, or -1.
		/// </summary>
		public int IndexOf( DockableControlPane pane )
		{
			return this.list.IndexOf( pane );
		}

		/// <summary>
		/// Unhooks the panes.
		/// </summary>
		public void Dispose()
		{
			foreach ( DockableControlPane pane in this.list )
				pane.SubObjectPropChanged -= this.OnPanePropChanged;

			this.disposed = true;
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

		private void Hook( DockableControlPane pane )
		{
			pane.SubObjectPropChanged -= this.OnPanePropChanged;
			pane.SubObjectPropChanged += this.OnPanePropChanged;
		}

		private void OnPanePropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.ControlPanes, propChange );
		}

		private void NotifyPropChange( PropertyIds propId, PropChangeInfo trigger )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( handler != null )
				handler( new PropChangeInfo( this, propId, trigger ) );
		}

		#endregion // Methods
	}
}
