using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A pane that arranges other panes after its <see cref="ChildPaneStyle"/>.
	/// </summary>
	[Serializable]
	public class DockableGroupPane : DockablePaneBase, ICloneable
	{
		#region Member Variables

		private DockablePanesCollection panes;
		private ChildPaneStyle childPaneStyle = ChildPaneStyle.HorizontalSplit;
		private DockablePaneBase selectedTabPane;

		private TabManagerBase tabInfo;
		private bool disposed;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates an empty group.
		/// </summary>
		public DockableGroupPane()
		{
		}

		/// <summary>
		/// Creates an empty group with the style.
		/// </summary>
		public DockableGroupPane( ChildPaneStyle childPaneStyle )
		{
			this.ChildPaneStyle = childPaneStyle;
		}

		/// <summary>
		/// Restores a group written by <see cref="GetObjectData"/>.
		/// </summary>
		protected DockableGroupPane( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Panes":
						this.panes = Get( entry, this.panes );
						break;
					case "ChildPaneStyle":
						this.childPaneStyle = Get( entry, this.childPaneStyle );
						break;
					case "SelectedTabPane":
						this.selectedTabPane = Get( entry, this.selectedTabPane );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the group's values that differ from their defaults, its panes among them.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( this.HasChildPanes() )
				Utils.SerializeProperty( info, "Panes", this.panes );

			Put( info, "ChildPaneStyle", this.childPaneStyle, ChildPaneStyle.HorizontalSplit );

			if ( this.selectedTabPane != null && this.selectedTabPane.Parent == this )
				Utils.SerializeProperty( info, "SelectedTabPane", this.selectedTabPane );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The panes of the group.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public DockablePanesCollection Panes
		{
			get
			{
				if ( this.panes == null )
					this.panes = new DockablePanesCollection( this );

				return this.panes;
			}
		}

		/// <summary>
		/// How the group arranges its panes.
		/// </summary>
		[DefaultValue( ChildPaneStyle.HorizontalSplit )]
		public ChildPaneStyle ChildPaneStyle
		{
			get { return this.childPaneStyle; }
			set
			{
				if ( this.childPaneStyle == value )
					return;

				if ( !Enum.IsDefined( typeof( ChildPaneStyle ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( ChildPaneStyle ) );

				this.childPaneStyle = value;
				this.NotifyPropChange( PanePropIds.ChildPaneStyle );
			}
		}

		/// <summary>
		/// The pane shown by a tab or sliding group: the one selected while it is shown, else the
		/// first shown pane.
		/// </summary>
		[Browsable( false )]
		public DockablePaneBase SelectedTabPane
		{
			get
			{
				if ( this.selectedTabPane != null && this.selectedTabPane.Parent == this && this.selectedTabPane.IsShown )
					return this.selectedTabPane;

				foreach ( DockablePaneBase pane in this.Panes )
				{
					if ( pane.IsShown )
						return pane;
				}

				return null;
			}
			set
			{
				if ( this.selectedTabPane == value || ( value != null && value.Parent != this ) )
					return;

				this.selectedTabPane = value;
				this.NotifyPropChange( PanePropIds.SelectedTabPane );
			}
		}

		/// <summary>
		/// The tab information of the group's tab row.
		/// </summary>
		[Browsable( false )]
		public TabManagerBase TabInfo
		{
			get
			{
				if ( this.tabInfo == null )
					this.tabInfo = new TabManagerBase( this );

				return this.tabInfo;
			}
		}

		/// <summary>
		/// True after <see cref="Dispose"/>.
		/// </summary>
		[Browsable( false )]
		public bool Disposed
		{
			get { return this.disposed; }
		}

		/// <summary>
		/// Visible when not closed and some pane of the group is shown.
		/// </summary>
		[Browsable( false )]
		public override bool IsVisible
		{
			get
			{
				if ( !base.IsVisible )
					return false;

				foreach ( DockablePaneBase pane in this.Panes )
				{
					if ( pane.IsShown )
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// True when a movable (open, pinned) control pane of the group remembers a docked group.
		/// </summary>
		[Browsable( false )]
		public bool HasControlPaneWithDockedParent
		{
			get { return this.HasControlPane( true, true ); }
		}

		/// <summary>
		/// True when a movable control pane of the group remembers a floating group.
		/// </summary>
		[Browsable( false )]
		public bool HasControlPaneWithFloatingParent
		{
			get { return this.HasControlPane( false, true ); }
		}

		/// <summary>
		/// True when a movable control pane of the group remembers no docked group.
		/// </summary>
		[Browsable( false )]
		public bool HasControlPaneWithoutDockedParent
		{
			get { return this.HasControlPane( true, false ); }
		}

		/// <summary>
		/// True when a movable control pane of the group remembers no floating group.
		/// </summary>
		[Browsable( false )]
		public bool HasControlPaneWithoutFloatingParent
		{
			get { return this.HasControlPane( false, false ); }
		}

		#endregion // Properties

		#region Methods

		private bool HasControlPane( bool docked, bool withParent )
		{
			foreach ( DockablePaneBase pane in this.Panes )
			{
				DockableGroupPane group = pane as DockableGroupPane;

				if ( group != null )
				{
					if ( group.HasControlPane( docked, withParent ) )
						return true;
				}
				else if ( !pane.Closed && !pane.IsUnpinned &&
					( ( docked ? pane.ParentDocked : pane.ParentFloating ) != null ) == withParent )
					return true;
			}

			return false;
		}

		/// <summary>
		/// True when the group holds panes.
		/// </summary>
		public bool HasChildPanes()
		{
			return this.panes != null && this.panes.Count > 0;
		}

		/// <summary>
		/// True when the group (with recursive: or a group in it) holds a control pane.
		/// </summary>
		public bool HasChildControlPane( bool recursive )
		{
			foreach ( DockablePaneBase pane in this.Panes )
			{
				if ( pane is DockableControlPane )
					return true;

				if ( recursive && pane is DockableGroupPane && ( (DockableGroupPane)pane ).HasChildControlPane( true ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Marks the group as no longer used.
		/// </summary>
		public void Dispose()
		{
			this.disposed = true;
		}

		/// <summary>
		/// Makes an empty group with this group's settings, style, text and size.
		/// </summary>
		public virtual object Clone()
		{
			DockableGroupPane clone = new DockableGroupPane();
			clone.InitializeFrom( this, PropertyCategories.All );
			return clone;
		}

		/// <summary>
		/// Copies the properties of the categories from source, the style with the settings.
		/// </summary>
		public override void InitializeFrom( DockablePaneBase source, PropertyCategories categories )
		{
			DockableGroupPane group = source as DockableGroupPane;

			if ( group != null && ( categories & PropertyCategories.Settings ) != 0 )
				this.childPaneStyle = group.childPaneStyle;

			base.InitializeFrom( source, categories );
		}

		/// <summary>
		/// The panes of the group remember it, or a group in it, again.
		/// </summary>
		internal override void OnParentChanged()
		{
			foreach ( DockablePaneBase pane in this.Panes )
				pane.OnParentChanged();
		}

		/// <summary>
		/// Stores the indexes of the panes of the group.
		/// </summary>
		public override void StoreCurrentIndexes()
		{
			foreach ( DockablePaneBase pane in this.Panes )
				pane.StoreCurrentIndexes();
		}

		/// <summary>
		/// Activates the selected pane, else the first shown one.
		/// </summary>
		public override void Activate()
		{
			DockablePaneBase pane = this.SelectedTabPane;

			if ( pane == null )
			{
				foreach ( DockablePaneBase child in this.Panes )
				{
					if ( child.IsVisible )
					{
						pane = child;
						break;
					}
				}
			}

			if ( pane != null )
				pane.Activate();
		}

		/// <summary>
		/// Pins the unpinned panes of the group.
		/// </summary>
		public override void Pin()
		{
			foreach ( DockablePaneBase pane in this.Panes.ToArray() )
				pane.Pin();
		}

		/// <summary>
		/// Unpins the docked panes of the group.
		/// </summary>
		public override void Unpin()
		{
			foreach ( DockablePaneBase pane in this.Panes.ToArray() )
				pane.Unpin();
		}

		/// <summary>
		/// Shows every pane of the group and the group.
		/// </summary>
		public void ShowChildPanes()
		{
			this.ShowChildPanes( false );
		}

		/// <summary>
		/// Shows every pane of the group and the group; pinUnpinnedPanes pins unpinned ones.
		/// </summary>
		public void ShowChildPanes( bool pinUnpinnedPanes )
		{
			this.SetClosedTree( false, pinUnpinnedPanes );
			this.RefreshVisibility();
		}

		/// <summary>
		/// Closes the panes of the group (closeChildPanes), else the group itself.
		/// </summary>
		public void Close( bool closeChildPanes )
		{
			if ( !closeChildPanes )
			{
				this.Close();
				return;
			}

			foreach ( DockablePaneBase pane in this.Panes )
			{
				DockableGroupPane group = pane as DockableGroupPane;

				if ( group != null )
					group.SetClosedTree( true, false );
				else
					pane.SetClosed( true, false );
			}

			this.RefreshVisibility();
		}

		private void SetClosedTree( bool closed, bool pin )
		{
			this.SetClosed( closed, false );

			foreach ( DockablePaneBase pane in this.Panes.ToArray() )
			{
				DockableGroupPane group = pane as DockableGroupPane;

				if ( group != null )
					group.SetClosedTree( closed, pin );
				else
				{
					pane.SetClosed( closed, false );

					if ( pin && pane.IsUnpinned )
						pane.Pin();
				}
			}
		}

		/// <summary>
		/// Dirties the tab information of the group (recursive: and of the groups in it).
		/// </summary>
		internal void DirtyTabInfo( Utilities.TabManagerChangeType changeType, bool recursive )
		{
			if ( this.tabInfo != null )
				this.tabInfo.DirtyTabInfo( changeType );

			if ( !recursive )
				return;

			foreach ( DockablePaneBase pane in this.Panes )
			{
				DockableGroupPane group = pane as DockableGroupPane;

				if ( group != null )
					group.DirtyTabInfo( changeType, true );
			}
		}

		/// <summary>
		/// Makes the group the parent of its panes again and hooks the settings of the group and
		/// its panes (after deserialization).
		/// </summary>
		internal void RestoreHandlers()
		{
			this.HookSettings();
			this.Panes.Owner = this;

			foreach ( DockablePaneBase pane in this.Panes )
			{
				pane.SetParent( this );

				if ( pane is DockableGroupPane )
					( (DockableGroupPane)pane ).RestoreHandlers();
				else
					pane.HookSettings();
			}
		}

		#endregion // Methods
	}
}
