using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A pane that holds one control, shown in a <see cref="DockableWindow"/>.
	/// </summary>
	[Serializable]
	public class DockableControlPane : DockablePaneBase
	{
		#region Member Variables

		private Control control;
		private DockableWindow container;
		private bool unpinned;
		private bool isMdiChild;

		// the name of the control of a loaded pane, looked up on the host when bound
		private string controlName;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates a pane without a control.
		/// </summary>
		public DockableControlPane()
		{
		}

		/// <summary>
		/// Creates a pane for the control.
		/// </summary>
		public DockableControlPane( Control control ) : this( null, null, control )
		{
		}

		/// <summary>
		/// Creates a pane with a key and text for the control.
		/// </summary>
		public DockableControlPane( string key, string text, Control control )
		{
			this.Key = key;
			this.Text = text;
			this.control = control;
		}

		/// <summary>
		/// Restores a pane written by <see cref="GetObjectData"/>; its control is found by name
		/// when a manager binds it.
		/// </summary>
		protected DockableControlPane( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "ControlName":
						this.controlName = Get( entry, this.controlName );
						break;
					case "Unpinned":
						this.unpinned = Get( entry, this.unpinned );
						break;
					case "IsMdiChild":
						this.isMdiChild = Get( entry, this.isMdiChild );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the pane's values that differ from their defaults and the name of its control.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			Put( info, "ControlName", this.control != null ? this.control.Name : this.controlName, null );
			Put( info, "Unpinned", this.unpinned, false );
			Put( info, "IsMdiChild", this.isMdiChild, false );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The control the pane shows.
		/// </summary>
		[DefaultValue( null )]
		public Control Control
		{
			get { return this.control; }
			set
			{
				if ( this.control == value )
					return;

				this.control = value;
				this.NotifyPropChange( PanePropIds.Control );
			}
		}

		/// <summary>
		/// The window that holds the control.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DockableWindow Container
		{
			get { return this.container; }
			set { this.container = value; }
		}

		/// <summary>
		/// True when focus is in the pane's control.
		/// </summary>
		[Browsable( false )]
		public bool IsActive
		{
			get
			{
				UltraDockManager m = this.Manager;

				return m != null && m.IsActivePane( this );
			}
		}

		/// <summary>
		/// Whether the pane shows as an MDI child form of an MDI container host.
		/// </summary>
		[DefaultValue( false )]
		public bool IsMdiChild
		{
			get { return this.isMdiChild; }
			set
			{
				if ( this.isMdiChild == value )
					return;

				UltraDockManager m = this.LiveManager;

				if ( value && this.unpinned )
					this.Pin();

				this.isMdiChild = value;

				if ( m != null && m.CanCreateMdiChildForms && this.container != null && this.DockAreaPane != null )
					m.ToggleMdiChildState( this, value );

				this.NotifyPropChange( PanePropIds.IsMdiChild );
			}
		}

		/// <summary>
		/// True when the pane is auto-hidden.
		/// </summary>
		[Browsable( false )]
		public override bool IsUnpinned
		{
			get { return this.unpinned; }
		}

		/// <summary>
		/// True when the pane takes a place in its dock area's layout.
		/// </summary>
		internal override bool IsShown
		{
			get { return this.IsVisible && !this.unpinned && !this.isMdiChild && this.control != null; }
		}

		/// <summary>
		/// The auto-hide control while unpinned, else the dock area's control.
		/// </summary>
		[Browsable( false )]
		public override DockControlBase ContainingControl
		{
			get
			{
				UltraDockManager m = this.Manager;

				if ( this.unpinned && m != null )
					return m.AutoHideControl;

				return base.ContainingControl;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Binds the pane to a manager; a loaded pane finds its control on the manager's host by
		/// name and its remembered groups by id.
		/// </summary>
		public override void InitControl( UltraDockManager manager )
		{
			base.InitControl( manager );

			if ( manager == null )
				return;

			if ( this.control == null && !string.IsNullOrEmpty( this.controlName ) )
				this.control = manager.GetControlFromName( this.controlName, false );

			this.ResolveParents( manager.DockAreas );
		}

		/// <summary>
		/// Remembers the new group as the docked or floating parent.
		/// </summary>
		internal override void OnParentChanged()
		{
			DockableGroupPane group = this.Parent;

			if ( group == null )
				return;

			DockedState state = group.DockedState;

			if ( state == DockedState.Docked )
				this.SetParentDocked( group );
			else if ( state == DockedState.Floating )
				this.SetParentFloating( group );
		}

		/// <summary>
		/// Shows the pane, brings its tabs forward and gives its control focus (an unpinned pane
		/// flies out).
		/// </summary>
		public override void Activate()
		{
			UltraDockManager m = this.LiveManager;

			if ( m == null || this.DockedState == DockedState.None )
				return;

			if ( this.Closed )
				this.Show();

			if ( !this.unpinned && !this.isMdiChild )
			{
				for ( DockablePaneBase pane = this; pane.Parent != null; pane = pane.Parent )
					pane.IsSelectedTab = true;

				DockControlBase control = this.ContainingControl;

				if ( control != null && !control.IsDisposed )
					control.MainUIElement.VerifyChildElements();
			}

			m.ActivatePane( this, false );
		}

		/// <summary>
		/// Shows the unpinned pane as a flyout.
		/// </summary>
		public void Flyout( bool activate, bool slide )
		{
			UltraDockManager m = this.LiveManager;

			if ( m == null || !this.unpinned || this.Closed )
				return;

			m.ShowFlyoutPane( this, activate, slide );
		}

		/// <summary>
		/// Pins the unpinned pane back into its dock area, between BeforeToggleDockState
		/// (cancelable) and AfterToggleDockState.
		/// </summary>
		public override void Pin()
		{
			if ( !this.unpinned )
				return;

			this.TogglePinned( false );
		}

		/// <summary>
		/// Unpins (auto-hides) the docked pane, between BeforeToggleDockState (cancelable) and
		/// AfterToggleDockState.
		/// </summary>
		public override void Unpin()
		{
			if ( this.unpinned || this.Closed || this.isMdiChild || this.DockedState != DockedState.Docked )
				return;

			this.TogglePinned( true );
		}

		private void TogglePinned( bool unpin )
		{
			UltraDockManager m = this.LiveManager;
			bool wasActive = !unpin && this.IsActive;

			if ( m != null && this.container != null )
			{
				CancelablePaneEventArgs e = new CancelablePaneEventArgs( this );
				m.FireEvent( DockManagerEventIds.BeforeToggleDockState, e );

				if ( e.Cancel || this.unpinned == unpin )
					return;

				if ( unpin )
					m.UnpinPane( this );
				else
					m.PinPane( this );
			}

			this.unpinned = unpin;
			this.NotifyPropChange( PropertyIds.Pinned );

			if ( m != null && this.container != null )
			{
				// the fill pane may change during the host's layout, which Mono does not repeat
				if ( m.HostControl != null )
					m.HostControl.PerformLayout();

				// a pane pinned from its flyout stays active
				if ( wasActive )
					this.Activate();

				m.FireEvent( DockManagerEventIds.AfterToggleDockState, new PaneEventArgs( this ) );
			}
		}

		/// <summary>
		/// Sets the pinned state without events.
		/// </summary>
		internal void InitializePinnedState( bool pinned )
		{
			this.unpinned = !pinned;
		}

		/// <summary>
		/// Pin needs a docked pane outside MDI.
		/// </summary>
		public override bool IsButtonEnabled( PaneButton button )
		{
			if ( button == PaneButton.Pin && this.isMdiChild )
				return false;

			return base.IsButtonEnabled( button );
		}

		/// <summary>
		/// Adds or removes the tab of an unpinned pane as it is shown or closed.
		/// </summary>
		internal override void OnClosedChanged()
		{
			UltraDockManager m = this.LiveManager;
			DockAreaPane area = this.DockAreaPane;

			if ( m == null || !this.unpinned || area == null || this.DockedState != DockedState.Docked )
				return;

			UnpinnedTabArea tabArea = m.GetTabArea( DockAreaPane.DockedLocationToDockedSide( area.DockedLocation ) );

			if ( this.Closed )
			{
				if ( m.IsFlyoutPane( this ) )
					m.HideFlyoutPane( false );

				if ( tabArea != null )
					tabArea.RemoveUnpinnedPane( this );
			}
			else if ( tabArea != null )
				tabArea.AddUnpinnedPane( this );
		}

		/// <summary>
		/// Hides the pane's window when the pane is no longer visible and has its dock area lay
		/// out again.
		/// </summary>
		internal void DirtyUIElement()
		{
			if ( this.container != null && !this.container.IsDisposed && !this.IsVisible && !this.unpinned && this.container.Visible )
				this.container.Visible = false;

			DockAreaPane area = this.DockAreaPane;

			if ( area != null )
				area.ResumeLayout();
		}

		#endregion // Methods
	}
}
