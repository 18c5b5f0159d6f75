using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The base of every pane: a control pane (<see cref="DockableControlPane"/>) or a group of
	/// panes (<see cref="DockableGroupPane"/>, <see cref="DockAreaPane"/>).
	/// </summary>
	[Serializable]
	public abstract class DockablePaneBase : ITabItem, ISerializable
	{
		#region PanePropIds

		/// <summary>
		/// The ids of pane properties without a <see cref="PropertyIds"/> member, as reported in
		/// <see cref="SubObjectPropChanged"/>.
		/// </summary>
		internal enum PanePropIds
		{
			Key,
			Text,
			TextTab,
			Closed,
			Maximized,
			Minimized,
			Settings,
			ChildPaneStyle,
			SelectedTabPane,
			Panes,
			Control,
			IsMdiChild,
			FloatingLocation
		}

		#endregion // PanePropIds

		#region Member Variables

		internal static readonly Size DefaultSize = new Size( 200, 200 );

		private Guid internalId = Guid.NewGuid();
		private string key;
		private string text;
		private string textTab;
		private PaneSettings settings;
		private Size size = DefaultSize;
		private bool closed;
		private bool maximized;
		private bool minimized;
		private bool automaticallyGenerated;
		private DockableGroupPane parent;
		private DockableGroupPane parentDocked;
		private DockableGroupPane parentFloating;
		private Guid parentDockedId;
		private Guid parentFloatingId;
		private int parentDockedIndex;
		private int parentFloatingIndex;

		private UltraDockManager manager;
		private bool initialized;
		private bool isBeingRepositioned;

		#endregion // Member Variables

		#region Events

		/// <summary>
		/// Occurs when a property of the pane changes.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		#endregion // Events

		#region Constructors and Serialization

		/// <summary>
		/// Creates a pane with a new id.
		/// </summary>
		protected DockablePaneBase()
		{
		}

		/// <summary>
		/// Restores a pane written by <see cref="GetObjectData"/>; the links between panes come
		/// back in <see cref="DockAreaPane.DeserializationCallback"/> and when the manager binds
		/// the pane (<see cref="InitControl"/>).
		/// </summary>
		protected DockablePaneBase( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Id":
						this.internalId = Get( entry, this.internalId );
						break;
					case "Key":
						this.key = Get( entry, this.key );
						break;
					case "Text":
						this.text = Get( entry, this.text );
						break;
					case "TextTab":
						this.textTab = Get( entry, this.textTab );
						break;
					case "Settings":
						this.settings = Get( entry, this.settings );
						break;
					case "Size":
						this.size = Get( entry, this.size );
						break;
					case "Closed":
						this.closed = Get( entry, this.closed );
						break;
					case "Maximized":
						this.maximized = Get( entry, this.maximized );
						break;
					case "Minimized":
						this.minimized = Get( entry, this.minimized );
						break;
					case "AutomaticallyGenerated":
						this.automaticallyGenerated = Get( entry, this.automaticallyGenerated );
						break;
					case "ParentDockedId":
						this.parentDockedId = Get( entry, this.parentDockedId );
						break;
					case "ParentDockedIndex":
						this.parentDockedIndex = Get( entry, this.parentDockedIndex );
						break;
					case "ParentFloatingId":
						this.parentFloatingId = Get( entry, this.parentFloatingId );
						break;
					case "ParentFloatingIndex":
						this.parentFloatingIndex = Get( entry, this.parentFloatingIndex );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the pane's id and each value that differs from its default.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "Id", this.internalId );
			Put( info, "Key", this.key, null );
			Put( info, "Text", this.text, null );
			Put( info, "TextTab", this.textTab, null );

			if ( this.settings != null && this.settings.ShouldSerialize() )
				Utils.SerializeProperty( info, "Settings", this.settings );

			Put( info, "Size", this.size, DefaultSize );
			Put( info, "Closed", this.closed, false );
			Put( info, "Maximized", this.maximized, false );
			Put( info, "Minimized", this.minimized, false );
			Put( info, "AutomaticallyGenerated", this.automaticallyGenerated, false );
			Put( info, "ParentDockedId", this.parentDockedId, Guid.Empty );
			Put( info, "ParentDockedIndex", this.parentDockedIndex, 0 );
			Put( info, "ParentFloatingId", this.parentFloatingId, Guid.Empty );
			Put( info, "ParentFloatingIndex", this.parentFloatingIndex, 0 );
		}

		/// <summary>
		/// Writes the value unless it equals its default.
		/// </summary>
		internal static void Put( SerializationInfo info, string name, object value, object defaultValue )
		{
			if ( !object.Equals( value, defaultValue ) )
				Utils.SerializeProperty( info, name, value );
		}

		/// <summary>
		/// The value of the entry as a T (whatever form the formatter gave it back in), else current.
		/// </summary>
		internal static T Get<T>( SerializationEntry entry, T current )
		{
			return (T)Utils.DeserializeProperty( entry, typeof( T ), current );
		}

		/// <summary>
		/// Finds the remembered docked and floating groups by their ids in the dock areas.
		/// </summary>
		internal void ResolveParents( DockAreasCollection areas )
		{
			if ( this.parentDocked == null )
				this.parentDocked = FindGroup( areas, this.parentDockedId );

			if ( this.parentFloating == null )
				this.parentFloating = FindGroup( areas, this.parentFloatingId );
		}

		private static DockableGroupPane FindGroup( IEnumerable panes, Guid id )
		{
			foreach ( DockablePaneBase pane in panes )
			{
				DockableGroupPane group = pane as DockableGroupPane;
				DockableGroupPane found = group == null || group.InternalId == id ? group : FindGroup( group.Panes, id );

				if ( found != null )
					return found;
			}

			return null;
		}

		#endregion // Constructors and Serialization

		#region Identity and Text

		/// <summary>
		/// The unique id of the pane.
		/// </summary>
		[Browsable( false )]
		public Guid InternalId
		{
			get { return this.internalId; }
		}

		/// <summary>
		/// <see cref="InternalId"/> as a string.
		/// </summary>
		[Browsable( false )]
		public string InternalIdString
		{
			get { return this.internalId.ToString(); }
		}

		/// <summary>
		/// The key by which <see cref="UltraDockManager.PaneFromKey"/> finds the pane.
		/// </summary>
		[DefaultValue( null )]
		public string Key
		{
			get { return this.key; }
			set
			{
				if ( this.key == value )
					return;

				this.key = value;
				this.NotifyPropChange( PanePropIds.Key );
			}
		}

		/// <summary>
		/// The caption text; a '&amp;' marks the mnemonic.
		/// </summary>
		[DefaultValue( null )]
		public string Text
		{
			get { return this.text; }
			set
			{
				if ( this.text == value )
					return;

				this.text = value;
				this.NotifyPropChange( PanePropIds.Text );
			}
		}

		/// <summary>
		/// The text of the pane's tab; when empty, <see cref="Text"/> is used.
		/// </summary>
		[DefaultValue( null )]
		public string TextTab
		{
			get { return this.textTab; }
			set
			{
				if ( this.textTab == value )
					return;

				this.textTab = value;
				this.NotifyPropChange( PanePropIds.TextTab );
			}
		}

		/// <summary>
		/// The text shown in the caption (never null).
		/// </summary>
		[Browsable( false )]
		public virtual string TextResolved
		{
			get { return this.text != null ? this.text : string.Empty; }
		}

		/// <summary>
		/// The text shown on the pane's tab (never null).
		/// </summary>
		[Browsable( false )]
		public string TabTextResolved
		{
			get { return string.IsNullOrEmpty( this.textTab ) ? this.TextResolved : this.textTab; }
		}

		string ITabItem.Text
		{
			get { return this.TabTextResolved; }
		}

		#endregion // Identity and Text

		#region Settings

		/// <summary>
		/// The pane's own settings.
		/// </summary>
		public PaneSettings Settings
		{
			get
			{
				if ( this.settings == null )
				{
					this.settings = this is DockableGroupPane ? new GroupSettings() : new PaneSettings();
					this.settings.InitControl( this.Manager );
					this.HookSettings();
				}

				return this.settings;
			}
		}

		/// <summary>
		/// True once the pane's own settings exist.
		/// </summary>
		[Browsable( false )]
		public bool HasSettings
		{
			get { return this.settings != null; }
		}

		/// <summary>
		/// The settings in effect: the pane's own, then its groups', then the manager's
		/// DefaultPaneSettings (DefaultGroupSettings for a group).
		/// </summary>
		[Browsable( false )]
		public PaneSettings SettingsResolved
		{
			get
			{
				ArrayList chain = new ArrayList();

				for ( DockablePaneBase pane = this; pane != null; pane = pane.parent )
				{
					if ( pane.settings != null )
						chain.Add( pane.settings );
				}

				bool isGroup = this is DockableGroupPane;
				UltraDockManager m = this.Manager;

				if ( m != null )
				{
					if ( isGroup && m.HasDefaultGroupSettings )
						chain.Add( m.DefaultGroupSettings );
					else if ( !isGroup && m.HasDefaultPaneSettings )
						chain.Add( m.DefaultPaneSettings );
				}

				return new PaneSettings( (PaneSettings[])chain.ToArray( typeof( PaneSettings ) ), !isGroup );
			}
		}

		/// <summary>
		/// Hooks the change notifications of the pane's settings (again after deserialization).
		/// </summary>
		internal void HookSettings()
		{
			if ( this.settings == null )
				return;

			this.settings.SubObjectPropChanged -= this.OnSettingsChanged;
			this.settings.SubObjectPropChanged += this.OnSettingsChanged;
		}

		private void OnSettingsChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PanePropIds.Settings, propChange );
		}

		#endregion // Settings

		#region Tree

		/// <summary>
		/// The group that holds the pane.
		/// </summary>
		[Browsable( false )]
		public DockableGroupPane Parent
		{
			get { return this.parent; }
		}

		/// <summary>
		/// The dock area at the top of the pane's tree, or null.
		/// </summary>
		[Browsable( false )]
		public DockAreaPane DockAreaPane
		{
			get
			{
				DockablePaneBase pane = this;

				while ( pane.parent != null )
					pane = pane.parent;

				return pane as DockAreaPane;
			}
		}

		/// <summary>
		/// The manager the pane belongs to: the one it was bound to, else its dock area's.
		/// </summary>
		[Browsable( false )]
		public UltraDockManager Manager
		{
			get
			{
				if ( this.manager != null )
					return this.manager;

				DockAreaPane area = this.DockAreaPane;

				return area != null && area != this ? area.Manager : null;
			}
		}

		/// <summary>
		/// The manager when it has laid the panes out on its host (initialized, with a host).
		/// </summary>
		internal UltraDockManager LiveManager
		{
			get
			{
				UltraDockManager m = this.Manager;

				if ( m == null || m.IsInitializing || m.IsDisposing || m.HostControl == null )
					return null;

				return m;
			}
		}

		/// <summary>
		/// Docked or Floating after the pane's dock area; None outside a dock area.
		/// </summary>
		[Browsable( false )]
		public DockedState DockedState
		{
			get
			{
				DockAreaPane area = this.DockAreaPane;

				if ( area == null )
					return DockedState.None;

				return area.DockedLocation == DockedLocation.Floating ? DockedState.Floating : DockedState.Docked;
			}
		}

		/// <summary>
		/// How the pane's group arranges it.
		/// </summary>
		[Browsable( false )]
		public ChildPaneStyle PaneStyle
		{
			get { return this.parent != null ? this.parent.ChildPaneStyle : ChildPaneStyle.HorizontalSplit; }
		}

		/// <summary>
		/// The control whose elements show the pane.
		/// </summary>
		[Browsable( false )]
		public virtual DockControlBase ContainingControl
		{
			get
			{
				DockAreaPane area = this.DockAreaPane;

				return area != null ? area.Container : null;
			}
		}

		/// <summary>
		/// The element that shows the pane, or null.
		/// </summary>
		[Browsable( false )]
		public UIElement Element
		{
			get
			{
				UltraDockManager m = this.Manager;

				return m != null ? m.GetPaneUIElement( this, false ) : null;
			}
		}

		/// <summary>
		/// Binds the pane to a manager (null unbinds it).
		/// </summary>
		public virtual void InitControl( UltraDockManager manager )
		{
			this.manager = manager;

			if ( this.settings != null )
				this.settings.InitControl( manager );
		}

		internal void SetParent( DockableGroupPane parent )
		{
			this.parent = parent;
		}

		/// <summary>
		/// Called when the pane got a new parent, so that it remembers that group as its docked or
		/// floating parent.
		/// </summary>
		internal virtual void OnParentChanged()
		{
		}

		#endregion // Tree

		#region State

		/// <summary>
		/// The size of the pane: its share of a split group, or a dock area's extent.
		/// </summary>
		public Size Size
		{
			get { return this.size; }
			set
			{
				if ( this.size == value )
					return;

				this.size = value;
				this.NotifyPropChange( PropertyIds.Size );
			}
		}

		/// <summary>
		/// Whether the pane is closed (hidden); setting it closes or shows the pane.
		/// </summary>
		public bool Closed
		{
			get { return this.closed; }
			set
			{
				if ( value )
					this.Close();
				else
					this.Show();
			}
		}

		/// <summary>
		/// True when a group above the pane is closed.
		/// </summary>
		[Browsable( false )]
		public bool IsAncestorClosed
		{
			get
			{
				for ( DockableGroupPane group = this.parent; group != null; group = group.parent )
				{
					if ( group.closed )
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// True when neither the pane nor a group above it is closed.
		/// </summary>
		[Browsable( false )]
		public virtual bool IsVisible
		{
			get { return !this.closed && !this.IsAncestorClosed; }
		}

		/// <summary>
		/// True when the pane takes a place in its dock area's layout.
		/// </summary>
		internal virtual bool IsShown
		{
			get { return this.IsVisible; }
		}

		/// <summary>
		/// True for a control pane that is auto-hidden.
		/// </summary>
		[Browsable( false )]
		public virtual bool IsUnpinned
		{
			get { return false; }
		}

		/// <summary>
		/// Whether the pane fills its split group (the other panes show only their captions).
		/// </summary>
		[DefaultValue( false )]
		public bool Maximized
		{
			get { return this.maximized; }
			set
			{
				if ( this.maximized == value )
					return;

				this.maximized = value;

				if ( value )
				{
					this.minimized = false;

					if ( this.parent != null )
					{
						foreach ( DockablePaneBase sibling in this.parent.Panes )
						{
							if ( sibling != this )
								sibling.maximized = false;
						}
					}
				}

				this.NotifyPropChange( PanePropIds.Maximized );
			}
		}

		/// <summary>
		/// Whether the pane shows only its caption in its split group.
		/// </summary>
		[DefaultValue( false )]
		public bool Minimized
		{
			get { return this.minimized; }
			set
			{
				if ( this.minimized == value )
					return;

				this.minimized = value;

				if ( value )
					this.maximized = false;

				this.NotifyPropChange( PanePropIds.Minimized );
			}
		}

		/// <summary>
		/// True when the caption runs vertically: VC6 captions of panes docked at the top or bottom.
		/// </summary>
		[Browsable( false )]
		public bool HasVerticalCaption
		{
			get
			{
				UltraDockManager m = this.Manager;
				DockAreaPane area = this.DockAreaPane;

				if ( m == null || area == null || !m.IsVCStyleCaption )
					return false;

				return area.DockedLocation == DockedLocation.DockedTop || area.DockedLocation == DockedLocation.DockedBottom;
			}
		}

		/// <summary>
		/// Whether the pane is the selected one of its tab or sliding group.
		/// </summary>
		[Browsable( false )]
		public bool IsSelectedTab
		{
			get { return this.parent != null && this.parent.SelectedTabPane == this; }
			set
			{
				if ( value && this.parent != null )
					this.parent.SelectedTabPane = this;
			}
		}

		/// <summary>
		/// Whether the pane was created by the manager rather than by the program.
		/// </summary>
		[Browsable( false )]
		public bool AutomaticallyGenerated
		{
			get { return this.automaticallyGenerated; }
			set { this.automaticallyGenerated = value; }
		}

		/// <summary>
		/// True while the manager moves the pane, so that collections do not report it.
		/// </summary>
		[Browsable( false )]
		public bool IsBeingRepositioned
		{
			get { return this.isBeingRepositioned; }
			set { this.isBeingRepositioned = value; }
		}

		/// <summary>
		/// True once InitializePane has been raised for the pane.
		/// </summary>
		[Browsable( false )]
		public bool IsInitialized
		{
			get { return this.initialized; }
		}

		/// <summary>
		/// Marks the pane as initialized (after InitializePane).
		/// </summary>
		public void Initialized()
		{
			this.initialized = true;
		}

		#endregion // State

		#region Remembered Parents

		/// <summary>
		/// The group the pane was last docked in.
		/// </summary>
		[Browsable( false )]
		public DockableGroupPane ParentDocked
		{
			get { return this.parentDocked; }
		}

		/// <summary>
		/// The group the pane last floated in.
		/// </summary>
		[Browsable( false )]
		public DockableGroupPane ParentFloating
		{
			get { return this.parentFloating; }
		}

		/// <summary>
		/// The id of <see cref="ParentDocked"/>.
		/// </summary>
		[Browsable( false )]
		public Guid ParentDockedId
		{
			get { return this.parentDockedId; }
		}

		/// <summary>
		/// The id of <see cref="ParentFloating"/>.
		/// </summary>
		[Browsable( false )]
		public Guid ParentFloatingId
		{
			get { return this.parentFloatingId; }
		}

		/// <summary>
		/// The pane's index in <see cref="ParentDocked"/> when last stored.
		/// </summary>
		[Browsable( false )]
		public int ParentDockedIndex
		{
			get { return this.parentDockedIndex; }
		}

		/// <summary>
		/// The pane's index in <see cref="ParentFloating"/> when last stored.
		/// </summary>
		[Browsable( false )]
		public int ParentFloatingIndex
		{
			get { return this.parentFloatingIndex; }
		}

		/// <summary>
		/// Sets the group the pane returns to when docked.
		/// </summary>
		internal void SetParentDocked( DockableGroupPane parent )
		{
			this.parentDocked = parent;
			this.parentDockedId = parent != null ? parent.InternalId : Guid.Empty;
		}

		/// <summary>
		/// Sets the group the pane returns to when floated.
		/// </summary>
		internal void SetParentFloating( DockableGroupPane parent )
		{
			this.parentFloating = parent;
			this.parentFloatingId = parent != null ? parent.InternalId : Guid.Empty;
		}

		/// <summary>
		/// Remembers the pane's index in its current group as its docked or floating index (for
		/// a group: those of its panes).
		/// </summary>
		public virtual void StoreCurrentIndexes()
		{
			if ( this.parent == null )
				return;

			int index = this.parent.Panes.IndexOf( this );

			if ( this.parent == this.parentDocked )
				this.parentDockedIndex = index;
			else if ( this.parent == this.parentFloating )
				this.parentFloatingIndex = index;
		}

		#endregion // Remembered Parents

		#region Operations

		/// <summary>
		/// Closes (hides) the pane.
		/// </summary>
		public virtual void Close()
		{
			this.SetClosed( true, true );
		}

		/// <summary>
		/// Shows the pane if it was closed.
		/// </summary>
		public virtual void Show()
		{
			this.SetClosed( false, true );
		}

		/// <summary>
		/// Sets the closed state; with refresh, the manager's controls follow at once.
		/// </summary>
		internal void SetClosed( bool value, bool refresh )
		{
			if ( this.closed == value )
				return;

			this.closed = value;
			this.OnClosedChanged();
			this.NotifyPropChange( PanePropIds.Closed );

			if ( refresh )
				this.RefreshVisibility();
		}

		/// <summary>
		/// Called after the closed state changed.
		/// </summary>
		internal virtual void OnClosedChanged()
		{
		}

		/// <summary>
		/// Brings the manager's controls of the pane in line with its visibility.
		/// </summary>
		internal void RefreshVisibility()
		{
			UltraDockManager m = this.LiveManager;

			if ( m == null )
				return;

			m.UpdateControlPaneVisibility( this );

			DockAreaPane area = this.DockAreaPane;

			if ( area != null )
				area.ResumeLayout();
		}

		/// <summary>
		/// Activates the pane (for a group: its selected or first shown pane).
		/// </summary>
		public abstract void Activate();

		/// <summary>
		/// Docks the pane back to where it was docked (toggleState) or to the left side,
		/// raising BeforeDockChange and AfterDockChange.
		/// </summary>
		public void Dock( bool toggleState )
		{
			UltraDockManager m = this.LiveManager;

			if ( m == null || this.DockedState != DockedState.Floating || this.closed || this.IsUnpinned )
				return;

			DockedLocation location = DockedLocation.DockedLeft;

			if ( toggleState && this.parentDocked != null && this.parentDocked.DockAreaPane != null )
				location = this.parentDocked.DockAreaPane.DockedLocation;

			BeforeDockChangeEventArgs e = new BeforeDockChangeEventArgs( this, location );
			m.FireEvent( DockManagerEventIds.BeforeDockChange, e );

			if ( e.Cancel )
				return;

			DockAreaPane area = this.DockAreaPane;

			m.DockPane( this, toggleState, DockAreaPane.DockedLocationToDockedSide( location ), area != null ? area.Size : this.size );
			m.FireEvent( DockManagerEventIds.AfterDockChange, new PaneEventArgs( this ) );
		}

		/// <summary>
		/// Floats the pane (back into the group it last floated in, if any), raising
		/// BeforeDockChange and AfterDockChange.
		/// </summary>
		public void Float()
		{
			UltraDockManager m = this.LiveManager;

			if ( m == null || this.DockedState != DockedState.Docked || this.closed || this.IsUnpinned )
				return;

			BeforeDockChangeEventArgs e = new BeforeDockChangeEventArgs( this, DockedLocation.Floating );
			m.FireEvent( DockManagerEventIds.BeforeDockChange, e );

			if ( e.Cancel )
				return;

			m.FloatPane( this, true, this.GetFloatingBounds() );
			m.FireEvent( DockManagerEventIds.AfterDockChange, new PaneEventArgs( this ) );
		}

		/// <summary>
		/// The screen rectangle a new floating window of the pane takes: where the pane is shown.
		/// </summary>
		private Rectangle GetFloatingBounds()
		{
			Rectangle bounds = Rectangle.Empty;
			DockControlBase control = this.ContainingControl;
			UIElement element = this is DockAreaPane ? null : this.Element;

			if ( control != null && !control.IsDisposed )
				bounds = control.RectangleToScreen( element != null ? element.Rect : control.ClientRectangle );

			if ( bounds.Width <= 0 || bounds.Height <= 0 )
				bounds = new Rectangle( System.Windows.Forms.Control.MousePosition, this.size );

			return bounds;
		}

		/// <summary>
		/// Pins the pane (for a group: its unpinned panes).
		/// </summary>
		public virtual void Pin()
		{
		}

		/// <summary>
		/// Unpins (auto-hides) the pane (for a group: its docked panes).
		/// </summary>
		public virtual void Unpin()
		{
		}

		/// <summary>
		/// Whether a caption button of the pane is enabled by its settings and state.
		/// </summary>
		public virtual bool IsButtonEnabled( PaneButton button )
		{
			PaneSettings settings = this.SettingsResolved;

			switch ( button )
			{
				case PaneButton.Close:
					return settings.AllowClose != DefaultableBoolean.False;
				case PaneButton.Pin:
					return settings.AllowPin != DefaultableBoolean.False && this.DockedState == DockedState.Docked;
				case PaneButton.Maximize:
				case PaneButton.Minimize:
					if ( this.parent == null || this.parent.ChildPaneStyle == ChildPaneStyle.TabGroup || this.parent.ChildPaneStyle == ChildPaneStyle.SlidingGroup )
						return false;

					return ( button == PaneButton.Maximize ? settings.AllowMaximize : settings.AllowMinimize ) != DefaultableBoolean.False;
				default:
					return true;
			}
		}

		/// <summary>
		/// Does what a caption button does, between the BeforePaneButtonClick (cancelable) and
		/// AfterPaneButtonClick events.
		/// </summary>
		public void ProcessButtonClick( PaneButton button )
		{
			if ( !this.IsButtonEnabled( button ) )
				return;

			UltraDockManager m = this.Manager;

			if ( m != null )
			{
				CancelablePaneButtonEventArgs e = new CancelablePaneButtonEventArgs( this, button );
				m.FireEvent( DockManagerEventIds.BeforePaneButtonClick, e );

				if ( e.Cancel )
					return;
			}

			switch ( button )
			{
				case PaneButton.Close:
					this.Close();
					break;
				case PaneButton.Pin:
					if ( this.IsUnpinned )
						this.Pin();
					else
						this.Unpin();
					break;
				case PaneButton.Maximize:
					this.Maximized = !this.maximized;
					break;
				case PaneButton.Minimize:
					this.Minimized = !this.minimized;
					break;
			}

			if ( m != null )
				m.FireEvent( DockManagerEventIds.AfterPaneButtonClick, new PaneButtonEventArgs( this, button ) );
		}

		/// <summary>
		/// True when charCode is the mnemonic ('&amp;' letter) of the tab text or the text.
		/// </summary>
		public bool IsMnemonic( char charCode )
		{
			return HasMnemonic( charCode, this.textTab ) || HasMnemonic( charCode, this.text );
		}

		private static bool HasMnemonic( char charCode, string text )
		{
			if ( text == null )
				return false;

			// "&&" is a literal ampersand; the first single '&' marks the mnemonic
			for ( int i = text.IndexOf( '&' ); i >= 0 && i < text.Length - 1; i = text.IndexOf( '&', i + 2 ) )
			{
				if ( text[ i + 1 ] != '&' )
					return char.ToUpper( text[ i + 1 ] ) == char.ToUpper( charCode );
			}

			return false;
		}

		/// <summary>
		/// Activates the pane when charCode is its mnemonic; true if it did.
		/// </summary>
		public virtual bool ProcessMnemonic( char charCode )
		{
			if ( !this.IsMnemonic( charCode ) || !this.IsVisible )
				return false;

			this.Activate();
			return true;
		}

		/// <summary>
		/// Copies the properties of the categories from source.
		/// </summary>
		public virtual void InitializeFrom( DockablePaneBase source, PropertyCategories categories )
		{
			if ( source == null )
				return;

			if ( ( categories & PropertyCategories.Text ) != 0 )
			{
				this.text = source.text;
				this.textTab = source.textTab;
			}

			if ( ( categories & PropertyCategories.Size ) != 0 )
				this.size = source.size;

			if ( ( categories & PropertyCategories.Settings ) != 0 )
			{
				if ( source.settings != null )
					this.Settings.InitializeFrom( source.settings );
				else if ( this.settings != null )
					this.settings.Reset();
			}

			this.NotifyPropChange( PanePropIds.Settings );
		}

		#endregion // Operations

		#region Notification

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> and has the dock area lay out again.
		/// </summary>
		internal void NotifyPropChange( Enum propId )
		{
			this.NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> and has the dock area lay out again.
		/// </summary>
		internal void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( handler != null )
				handler( new PropChangeInfo( this, propId, trigger ) );

			DockAreaPane area = this.DockAreaPane;

			if ( area != null )
				area.ResumeLayout();
		}

		#endregion // Notification

		#region ToString

		/// <summary>
		/// The pane's text, else its key, else its type name.
		/// </summary>
		public override string ToString()
		{
			if ( !string.IsNullOrEmpty( this.text ) )
				return this.text;

			return this.key != null ? this.key : this.GetType().Name;
		}

		#endregion // ToString
	}
}
