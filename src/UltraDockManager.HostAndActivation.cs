using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using System.Resources;

namespace Infragistics.Win.UltraWinDock
{
	using Infragistics.Win;
	using Infragistics.Win.UltraWinTabs;
	using Infragistics.Win.UltraWinDock.Design;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win.Design;

	#region UltraDockManager
	public partial class UltraDockManager : 
		Infragistics.Win.UltraComponentControlManagerBase,
		IUltraLicensedComponent,
		ISupportInitialize,
		ISerializable,
		IDeserializationCallback,
		IImageListProvider
	{
		#region Internal and Private Properties

		#region ResetFloatingWindowVisibility

		private void ResetFloatingWindowVisibility( bool show )
		{
			foreach ( FloatingWindowContainer fwc in this.FloatingWindows )
			{
				if ( !show || null == fwc.DockAreaPane || !fwc.DockAreaPane.IsVisible )
					fwc.Visible = false;
				else if ( this.IsDesignMode )
					fwc.Visible = show && this.Visible && this.ShowFloatingWindows && !this.HideFloatingWindowsAtDesignTime;
				else
					fwc.Visible = show && this.Visible && this.ShowFloatingWindows;
			}
		}
		#endregion ResetFloatingWindowVisibility

		#region InnerAreaBounds Properties

		internal Rectangle ContainingRect( int lowestDockAreaValue )
		{
			Control hc = this.HostControl;

			if ( null == hc ) return Rectangle.Empty;

			Rectangle bounds = hc.DisplayRectangle;

			for ( int i = 0; i < hc.Controls.Count; i++ )
			{
				Control ctl = hc.Controls[i];

				if ( !ctl.Visible ) continue;
				
				int val = DockingAreaManager.GetPriorityLevel( ctl );

				if ( val < lowestDockAreaValue ) continue;

				Rectangle ctlBounds = ctl.Bounds;

				switch ( ctl.Dock )
				{
					case DockStyle.Left:
						bounds.Width -= ctlBounds.Width;
						bounds.X += ctlBounds.Width;
						break;
					case DockStyle.Right:
						bounds.Width -= ctlBounds.Width;
						break;
					case DockStyle.Bottom:
						bounds.Height -= ctlBounds.Height;
						break;
					case DockStyle.Top:
						bounds.Height -= ctlBounds.Height;
						bounds.Y += ctlBounds.Height;
						break;
				}
			}

			return bounds;
		}

		internal Rectangle OuterUnpinnedTabAreaBounds
		{
			get
			{
				return ContainingRect( DockingAreaManager.PRIORITY_LEVEL_UNPINNED_TAB_AREA_VERTICAL + 1 );
			}
		}

		internal Rectangle InnerUnpinnedTabAreaBounds
		{
			get
			{
				return ContainingRect( DockingAreaManager.PRIORITY_LEVEL_UNPINNED_TAB_AREA_HORIZONTAL - 1 );
			}
		}

		internal Rectangle InnerDockAreaBounds
		{
			get
			{
				return ContainingRect( DockingAreaManager.PRIORITY_LEVEL_DOCKED_WINDOW - this.WindowDockingAreas.Count );
			}
		}

		internal Rectangle InnerDockedControlsBounds
		{
			get
			{
				if ( null == this.HostControl ) return Rectangle.Empty;

				ContainerControl cc = this.HostControl;

				Rectangle hostBounds = cc.DisplayRectangle;

				int top = -1, bottom = -1, left = -1, right = -1;

				for ( int i = 0; i < cc.Controls.Count; i++ )
				{
					Control ctl = cc.Controls[i];

					if ( !ctl.Visible ) continue;

					switch ( ctl.Dock )
					{
						case DockStyle.Left:
							if ( -1 == left || left < ctl.Right )
								left = ctl.Right;
							break;
						case DockStyle.Right:
							if ( -1 == right || right > ctl.Left )
								right = ctl.Left;
							break;
						case DockStyle.Top:
							if ( -1 == top || top < ctl.Bottom )
								top = ctl.Bottom;
							break;
						case DockStyle.Bottom:
							if ( -1 == bottom || bottom > ctl.Top )
								bottom = ctl.Top;
							break;
					}
				}

				if ( -1 == left ) left = hostBounds.Left;

				if ( -1 == right ) right = hostBounds.Right;

				if ( -1 == top ) top = hostBounds.Top;

				if ( -1 == bottom ) bottom = hostBounds.Bottom;

				return Rectangle.FromLTRB( left, top, right, bottom );
			}
		}
		#endregion InnerAreaBounds Properties
		#region UnpinnedTabArea & Related

		internal UnpinnedTabArea GetTabArea( DockedSide side )
		{
			return this.tabAreas[ (int)side ];
		}

		// Sets the tab area that has been initialized for the side it is docked to.
		//
		private void SetTabArea( UnpinnedTabArea tabArea )
		{
			DockedSide side = DockStyleToDockedSide( tabArea.Dock );

			this.tabAreas[ (int)side ] = tabArea;
		}

		#endregion UnpinnedTabArea & Related
		#region AutoHideControl
		internal AutoHideControl AutoHideControl
		{
			get
			{
				return this.autoHideControl;
			}
		}
		#endregion AutoHideControl
		#region Private Properties

		#region WindowDockingAreas Property

		internal ArrayList WindowDockingAreas
		{
			get
			{
				if( null == windowDockingAreas )
					windowDockingAreas = new ArrayList( 4 );

				return windowDockingAreas;
			}
		}

		#endregion WindowDockingAreas Property

		#region DockableWindows Property

		internal ArrayList DockableWindows
		{
			get
			{
				if( null == dockableWindows )
					dockableWindows = new ArrayList( 5 );

				return dockableWindows;
			}
		}

		#endregion DockableWindows Property

		#region FloatingWindows Property

		internal ArrayList FloatingWindows
		{
			get
			{
				if( null == floatingWindows )
					floatingWindows = new ArrayList( 5 );

				return floatingWindows;
			}
		}

		#endregion FloatingWindows Property

		#region MdiChildForms Property

		internal ArrayList MdiChildForms
		{
			get
			{
				if( null == mdiChildForms )
					mdiChildForms = new ArrayList( 5 );

				return mdiChildForms;
			}
		}

		#endregion MdiChildForms Property

		#region UnpinnedTabAreas
		internal UnpinnedTabArea[] UnpinnedTabAreas
		{
			get
			{
				return this.tabAreas;
			}
		}
		#endregion UnpinnedTabAreas

		#region UnusedDockableWindows Property

		internal ArrayList UnusedDockableWindows
		{
			get
			{
				if ( null == this.unusedDockableWindows )
					this.unusedDockableWindows = new ArrayList( 3 );

				return this.unusedDockableWindows;
			}
		}

		#endregion UnusedDockableWindows Property

		#region UnusedWindowDockingAreas Property

		internal ArrayList UnusedWindowDockingAreas
		{
			get
			{
				if ( null == this.unusedWindowDockingAreas )
					this.unusedWindowDockingAreas = new ArrayList( 3 );

				return this.unusedWindowDockingAreas;
			}
		}

		#endregion UnusedWindowDockingAreas Property

		#region UnusedFloatingWindows Property
		
		internal ArrayList UnusedFloatingWindows
		{
			get
			{
				if ( null == this.unusedFloatingWindows )
					this.unusedFloatingWindows = new ArrayList( 3 );

				return this.unusedFloatingWindows;
			}
		}

		#endregion UnusedFloatingWindows Property

		#region UnusedUnpinnedTabAreas Property

		internal ArrayList UnusedUnpinnedTabAreas
		{
			get
			{
				if ( null == this.unusedUnpinnedTabAreas )
					this.unusedUnpinnedTabAreas = new ArrayList( 4 );

				return this.unusedUnpinnedTabAreas;
			}
		}
		#endregion // UnusedUnpinnedTabAreas Property

		#endregion

		#endregion

		#region Control Lookup

		internal Control GetControlFromName( string name, bool allowInternal )
		{
			Control ctl = this.GetControlFromName( name );

			if ( allowInternal || null == ctl )
				return ctl;

			// Don't return the controls that the manager creates internally.
			//
			if ( ctl is WindowDockingArea
				|| ctl is FloatingWindowContainer
				|| ctl is AutoHideControl
				|| ctl is DockableWindow
				|| ctl is UnpinnedTabArea )
				return null;

			return ctl;
		}

		private Control GetControlFromName( string name )
		{
			if ( null == this.hostControl )
				return null;

			Control ctl = this.FindControlWithName( this.hostControl, name );
			if ( null != ctl )
				return ctl;

			foreach ( FloatingWindowContainer fwc in this.FloatingWindows )
			{
				ctl = this.FindControlWithName( fwc, name );
				if ( null != ctl )
					return ctl;
			}

			foreach ( WindowDockingArea wda in this.WindowDockingAreas )
			{
				ctl = this.FindControlWithName( wda, name );
				if ( null != ctl )
					return ctl;
			}

			return this.FindControlWithName( this.AutoHideControl, name );
		}

		private Control FindControlWithName( Control control, string name )
		{
			if ( null == control || control.Disposing )
				return null;

			if ( control.Name == name )
				return control;

			if ( null != control.Site && control.Site.Name == name )
				return control;

			foreach ( Control child in control.Controls )
			{
				Control found = this.FindControlWithName( child, name );
				if ( null != found )
					return found;
			}

			return null;
		}

		#endregion Control Lookup

		#region DockedSide / DockStyle Conversion

		internal static DockStyle DockedSideToDockStyle( DockedSide side )
		{
			switch ( side )
			{
				case DockedSide.Left:
					return DockStyle.Left;
				case DockedSide.Right:
					return DockStyle.Right;
				case DockedSide.Top:
					return DockStyle.Top;
				case DockedSide.Bottom:
					return DockStyle.Bottom;
				default:
					return DockStyle.None;
			}
		}

		internal static DockedSide DockStyleToDockedSide( DockStyle dock )
		{
			switch ( dock )
			{
				case DockStyle.Left:
					return DockedSide.Left;
				case DockStyle.Right:
					return DockedSide.Right;
				case DockStyle.Top:
					return DockedSide.Top;
				case DockStyle.Bottom:
					return DockedSide.Bottom;
				default:
					return DockedSide.Left;
			}
		}

		#endregion DockedSide / DockStyle Conversion

		#region Designer Notifications

		internal void DesignerActivated( )
		{
			this.ResetFloatingWindowVisibility( true );
		}

		internal void DesignerDeactivated( )
		{
			this.ResetFloatingWindowVisibility( false );
		}

		#endregion Designer Notifications

		#region Active Pane Verification

		internal bool IsActivePane( DockableControlPane pane )
		{
			bool isActive = this.VerifyActivePane( pane );

			// If the cached active pane is no longer active, clear it and repaint it.
			//
			if ( pane == this.activePane && !isActive )
			{
				this.activePane = null;
				this.InvalidatePaneAndAncestors( pane );
			}

			return isActive;
		}

		private bool VerifyActivePane( DockableControlPane pane )
		{
			if ( this.IsInitializing )
				return false;

			// While dragging, the panes involved in the drag operation are considered active.
			//
			if ( this.DragManager.IsDragging || this.DragManager.IsDragPending )
			{
				if ( this.DragManager.DragPane == pane )
					return true;

				if ( this.DragManager.SourcePane == pane )
					return true;

				if ( this.DragManager.PreviousActivePane == pane )
					return true;
			}

			if ( this.IsDesignMode )
				return this.ContainsDesignTimeSelectedControl( pane );

			if ( this.DragManager.DragPane is DockableGroupPane )
				return pane == this.activePane;

			if ( this.DragManager.IsDragging && null != this.DragManager.DragPane )
				return false;

			if ( null == pane.Container || null == pane.Control )
				return false;

			Form form = null;

			try
			{
				UIPermission uiPerm = new UIPermission( UIPermissionWindow.SafeTopLevelWindows );
				uiPerm.Assert( );

				form = pane.Control.FindForm( );
			}
			catch
			{
			}

			if ( null == form || !form.ContainsFocus )
				return false;

			if ( form.IsMdiChild )
			{
				Form mdiParent = form.MdiParent;

				if ( mdiParent != Form.ActiveForm || mdiParent.ActiveMdiChild != form )
					return false;
			}
			else if ( form != Form.ActiveForm )
				return false;

			Control activeControl = form.ActiveControl;

			for ( Control ctl = activeControl; null != ctl; ctl = ctl.Parent )
			{
				if ( pane.Container == ctl || pane.Container.Contains( ctl ) )
					return true;
			}

			while ( null != activeControl )
			{
				if ( activeControl == pane.Container )
					return true;

				if ( pane.Container.Contains( activeControl ) )
					return true;

				if ( !( activeControl is IContainerControl ) )
					return false;

				activeControl = ( (IContainerControl)activeControl ).ActiveControl;
			}

			return false;
		}

		private bool ContainsDesignTimeSelectedControl( DockableControlPane pane )
		{
			if ( !this.IsDesignMode || null == pane.Container )
				return false;

			ISelectionService selectionService = this.GetService( typeof( ISelectionService ) ) as ISelectionService;

			if ( null == selectionService )
				return false;

			ICollection selectedComponents = selectionService.GetSelectedComponents( );

			if ( null == selectedComponents )
				return false;

			foreach ( object component in selectedComponents )
			{
				Control ctl = component as Control;

				if ( null != ctl && ( pane.Container.Contains( ctl ) || pane.Container == ctl ) )
					return true;
			}

			return false;
		}

		internal void DesignTimeSelectionChanged( )
		{
			this.NotifyPossibleActivePaneChange( );
		}

		#endregion Active Pane Verification
	
		// When the updates are suspended, IsActivePane will return false, so the
		// caption area will be painted without activation emphasis.
		// 
		private void InvalidatePaneAndAncestors( DockablePaneBase pane )
		{
			if ( null == pane )
				return;

			UIElement caption = this.GetPaneUIElement( pane, false );

			if ( null != caption )
				caption.Invalidate();

			DockAreaPane dockArea = pane.DockAreaPane;

			if ( null != dockArea && null != dockArea.Container )
			{
                if (dockArea.Container.Parent is FloatingWindowContainer)
                    dockArea.Container.Parent.Invalidate();
				
				InvalidateUIElements( dockArea.Container, true, true, true );
			}

			// In case pane is being autohidden.
			//
			this.InvalidateAutoHideControl( true, false );
		}

		/// <summary>
		/// This method, when invoked, makes the manager examine the active form or the host
		/// form and determines which pane is active.
		/// </summary>
		internal void NotifyPossibleActivePaneChange()
		{
			// Avoid any invalidation during design
			//
			if ( this.IsDesignMode )
			{
				// The selection decides the active pane; no events are fired at design time.
				this.activePane = FindPaneWithCriteria( null, new DoesPaneMeetCriteria( IsControlPaneActive ) ) as DockableControlPane;
				// Don't invalidate the controls because it will cause an extra drawing
				// of the controls causing re-paint flickering.
				// 
				InvalidatePaneControls( false, false, true );
			}
			else
			{
				// The active pane member variable lets us avoid redrawing pane
				// captions and panes if they have not changed.
				// ---------------------------------------------------------
				if ( this.isCheckingActivePane )
					return;

				this.isCheckingActivePane = true;

				try
				{
					if ( null != activePane )
					{
						DockableControlPane oldPane = this.activePane;

						if ( oldPane.IsActive )
							return;

						ControlPaneEventArgs cpe = new ControlPaneEventArgs( oldPane );

						this.FireEvent( DockManagerEventIds.PaneDeactivate, cpe );
	
						InvalidatePaneAndAncestors( oldPane );
				
						this.activePane = null;
					}

					this.activePane = FindPaneWithCriteria( null, new DoesPaneMeetCriteria( IsControlPaneActive ) ) as DockableControlPane;
					// ---------------------------------------------------------

					if ( null != this.activePane )
					{
						// Go through the entire hierarchy of this pane's tab group switching the
						// tabs to be this pane so this pane is selected when we leave handling this method.
						//
						// -------------------------------------------------------------------
						DockablePaneBase p = this.activePane;
						while ( null != p )
						{
							ChildPaneStyle style = p.PaneStyle;
							if ( ChildPaneStyle.TabGroup == style || ChildPaneStyle.SlidingGroup == style )
								p.IsSelectedTab = true;

							p = p.Parent;
						}
						// -------------------------------------------------------------------

						InvalidatePaneAndAncestors( this.activePane );

						ControlPaneEventArgs activateArgs = new ControlPaneEventArgs( activePane );
						
						// Leaving out the result.
						//
						this.FireEvent( DockManagerEventIds.PaneActivate, activateArgs );
					}
				}
				finally
				{
					this.isCheckingActivePane = false;
				}
			}
		}

		private bool IsControlPaneActive( DockablePaneBase pane, object criteria )
		{
			return ( pane is DockableControlPane && ((DockableControlPane)pane).IsActive );
		}

		#region InitializeHostFormActivationState
		private void InitializeHostFormActivationState()
		{
			try
			{
                // We must request and Assert UI permission whenever we need to check whether
                // we are on the correct thread.
                //
                UIPermission uiPerm = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);
                uiPerm.Assert();
                // ----------------------------------------------------------------
                Form form = this.HostControl.FindForm();

				this.isHostFormActive = ( null != form && form.ContainsFocus );
			}
			catch
			{
				this.isHostFormActive = false;
			}
		}
		#endregion  // InitializeHostFormActivationState

		#region Hook/Unhook HostControl / HostControlForm
		// Hook the parent of the host control also to account for the cases
		// when the host control is contained inside another control.
		//
		private ControlParentManager ParentManager
		{
			get
			{
				if ( null == this.parentManager )
				{
					this.parentManager = new ControlParentManager( );
					this.parentManager.ParentChainChanged += new ControlEventHandler( this.OnHostParentChainChanged );
				}

				return this.parentManager;
			}
		}

		private void OnHostParentChainChanged( object sender, ControlEventArgs e )
		{
			if ( null != this.HostControl && !this.HostControl.Disposing && !this.HostControl.IsDisposed && !this.IsDisposing )
			{
				// We need to hook the new host form.
				//
				this.HookHostControlForm( );
				
				this.NotifyPossibleActivePaneChange( );
			}
		}

		private void HookHostControl()
		{
			// Hook the host form.
			//
			this.HookHostControlForm();

			if ( null != this.HostControl )
			{
				this.ParentManager.Initialize( this.HostControl );
				this.HostControl.FontChanged += new EventHandler( this.OnHostControlFontChanged );

				// OnHostChildDockChanged gets invoked which calls VerifyFillPane.
				//
				foreach ( Control ctl in this.HostControl.Controls )
				{
					if ( ! ( ctl is DockControlBase ) )
						ctl.DockChanged += new EventHandler( this.OnHostChildDockChanged );
				}

                // Hook into the control added and removed events for all the controls in the
                // host control, not just the docked ones.
                //
                this.HostControl.ControlAdded   += new ControlEventHandler(this.OnHostControlControlAdded);
                this.HostControl.ControlRemoved += new ControlEventHandler(this.OnHostControlControlRemoved);
			}
		}

		private void UnhookHostControl()
		{
			this.UnhookHostControlForm();

			if ( null != this.HostControl )
			{
				this.ParentManager.Clear( );
				this.HostControl.FontChanged -= new EventHandler( this.OnHostControlFontChanged );

				foreach ( Control ctl in this.HostControl.Controls )
				{
					ctl.DockChanged -= new EventHandler( OnHostChildDockChanged );
				}

                this.HostControl.ControlAdded   -= new ControlEventHandler(this.OnHostControlControlAdded);
                this.HostControl.ControlRemoved -= new ControlEventHandler(this.OnHostControlControlRemoved);
			}
		}

        private void OnHostControlControlAdded( object sender, ControlEventArgs e )
        {
			// This can happen.
			//
			if ( e.Control is DockControlBase )
				return;

            e.Control.DockChanged += new EventHandler( this.OnHostChildDockChanged );
        }

        private void OnHostControlControlRemoved( object sender, ControlEventArgs e )
        {
            e.Control.DockChanged -= new EventHandler( this.OnHostChildDockChanged );
        }

		private void OnHostChildDockChanged( object sender, EventArgs e )
		{
			// Simply verify the fill pane.
			//
			this.VerifyFillPane( false );
		}
		#endregion // Hook/Unhook HostControl / HostControlForm

		#region InitializeFloatingWindowOwnerForm

		private void InitializeFloatingWindowOwnerForm()
		{
			foreach ( FloatingWindowContainer fwc in this.FloatingWindows )
				fwc.Owner = this.hookedHostControlForm;
		}
		#endregion // InitializeFloatingWindowOwnerForm

		#region Host Form Hooking Code

		private void HookHostControlForm()
		{
			this.UnhookHostControlForm();

			if ( this.HostControl == null )
				return;

			try
			{
                // We must request and Assert UI permission whenever we need to check whether
                // we are on the correct thread.
                //
                UIPermission uiPerm = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);
                uiPerm.Assert();

				Form form = this.HostControl.FindForm();
				if ( form != null )
				{
					this.hookedHostControlForm = form;
                
					form.Activated   += this.FormActivateHandler;
					form.Deactivate  += this.FormDeactivateHandler;
					form.ParentChanged += new EventHandler( this.OnFormParentChanged );

					if ( form.Created == false )
						form.Load         += this.FormLoadHandler;
					else if ( form.Modal )
						this.ResetOwnedFloatingWindows( );
				}

				// Initialize the owner of the floating windows.
				//
				this.InitializeFloatingWindowOwnerForm( );

				this.HookHostFormParent( );
			}
			catch
			{
			}
		}

		private void UnhookHostControlForm()
		{
			if ( this.hookedHostControlForm == null )
				return;

			this.hookHostControlFormCounter = 0;

			this.UnhookHostFormParent( );

			try
			{
                // We must request and Assert UI permission whenever we need to check whether
                // we are on the correct thread.
                //
                UIPermission uiPerm = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);
                uiPerm.Assert();

				Form form     = this.hookedHostControlForm;
				this.hookedHostControlForm = null;

				if ( form != null )
				{
					form.Activated   -= this.FormActivateHandler;
					form.Deactivate  -= this.FormDeactivateHandler;
					form.ParentChanged -= new EventHandler( this.OnFormParentChanged );

					form.Load         -= this.FormLoadHandler;
				}
			}
			catch
			{
			}
		}

		private void DelayedHostFormHook()
		{
			this.HookHostControlForm();
		}

		// Hook the parent form into the Activated and Deactivated events.
		//
		private void OnFormParentChanged( object sender, EventArgs e )
		{
			this.NotifyPossibleActivePaneChange( );

			// Also hook into the new parent form.
			//
			this.HookHostFormParent( );
		}

		// The parent form doesn't fire the Activated event when the MDI child form
		// gets activated.
		//
		private void OnFormMdiChildActivated( object sender, EventArgs e )
		{
			this.NotifyPossibleActivePaneChange( );
		}

		// Hook the parent form into the Activated and Deactivated events.
		//
		private void HookHostFormParent( )
		{
			this.UnhookHostFormParent( );

			if ( null == this.hookedHostControlForm )
				return;
            
			try
			{
                // We must request and Assert UI permission whenever we need to check whether
                // we are on the correct thread.
                //
                UIPermission uiPerm = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);
                uiPerm.Assert();

				Control p = this.hookedHostControlForm.Parent;
				if ( null == p )
					return;
			
				Form form = p.FindForm( );
				if ( null != form )
				{
					this.hookedHostFormParent = form;
                
					this.hookedHostFormParent.Activated  += this.FormActivateHandler;
					this.hookedHostFormParent.Deactivate += this.FormDeactivateHandler;

					// The parent form doesn't fire the Activated event when the MDI child
					// form gets activated.
					//
					this.hookedHostFormParent.MdiChildActivate += new EventHandler( this.OnFormMdiChildActivated );
				}
			}
			catch
			{
			}
		}

		private void UnhookHostFormParent( )
		{
			if ( null == this.hookedHostFormParent )
				return;

			this.hookedHostFormParent.Activated  -= this.FormActivateHandler;
			this.hookedHostFormParent.Deactivate -= this.FormDeactivateHandler;

			this.hookedHostFormParent.MdiChildActivate -= new EventHandler( this.OnFormMdiChildActivated );


			this.hookedHostFormParent = null;
		}

		private void OnFormDeactivated( object sender, EventArgs e )
		{
			this.isHostFormActive = false;
			this.NotifyPossibleActivePaneChange( );
		}
	
		private void OnFormActivated( object sender, EventArgs e )
		{
			this.isHostFormActive = true;
			this.NotifyPossibleActivePaneChange( );
		}

		private EventHandler FormLoadHandler
		{
			get
			{
				if ( null == this.formLoadHandler )
					this.formLoadHandler = new EventHandler( this.OnFormLoad );

				return this.formLoadHandler;
			}
		}

		// Handles the situation when the floating window's Enabled property has been set
		// to false before the owner has been created (owner in this case will be the host
		// control's parent form). This resolves the switching of floating window focus
		// between the parent and the floating windows one after another.
		//
		private void ResetOwnedFloatingWindows()
		{
			this.BeginUpdate();

			foreach (FloatingWindowContainer fwc in this.FloatingWindows)
			{
				fwc.Enabled = false;
				fwc.Enabled   = true;
			}

			this.EndUpdate();
		}

		private void OnFormLoad( object sender, EventArgs e )
		{
			Form form = sender as Form;
			if ( null != form && false == form.Modal )
				return;

			if ( null != this.HostControl && !this.HostControl.Disposing && !this.HostControl.IsDisposed )
				this.HostControl.BeginInvoke( new MethodInvoker( this.ResetOwnedFloatingWindows ) ); 
		}	

		private EventHandler FormDeactivateHandler
		{
			get
			{
				if ( null == this.formDeactivateHandler )
					this.formDeactivateHandler = new EventHandler( this.OnFormDeactivated );

				return this.formDeactivateHandler;
			}
		}

		private EventHandler FormActivateHandler
		{
			get
			{
				if ( null == this.formActivateHandler )
					this.formActivateHandler = new EventHandler( this.OnFormActivated );

				return this.formActivateHandler;
			}
		}
		#endregion Host Form Hooking Code
		#region Pane Activation

		private static Control GetContainedSelectableControl( Control container )
		{
			Control nextControl = container.GetNextControl( container, true );

			while ( null != nextControl )
			{
				if ( ( nextControl.CanSelect && nextControl.TabStop ) || ( null == nextControl.Parent ) )
					break;

				nextControl = nextControl.Parent.GetNextControl( nextControl, true );
			}

			if ( null != nextControl )
			{
				Control p = nextControl;
				while ( null != p )
				{
					if ( p == container )
						return nextControl;

					p = p.Parent;
				}
			}
	    
			return null;		
		}

		internal bool ActivatePane( DockableControlPane pane, bool force )
		{
			// If the pane's control is being disposed, then just return without
			// verifying whether the pane is active or not.
			//
			if ( null == pane.Control )
				return false;

			if ( pane.IsActive && !force )
				// Do nothing if the pane is already active.
				//
				return true;

			if ( this.IsDesignMode )
			{
				System.ComponentModel.Design.ISelectionService selectionService = this.GetService( typeof( System.ComponentModel.Design.ISelectionService ) ) as System.ComponentModel.Design.ISelectionService;
				
				selectionService.SetSelectedComponents( new System.ComponentModel.Component[] { pane.Control }, SelectionTypes.Replace );
				// always return true since the surface should already be active if
				// we are able to invoke its' methods
				return true;
			}

			bool activated = false;

			try
			{
				// We must request and Assert UI permission whenever we need to check whether
				// we are on the correct thread.
				//
				UIPermission uiPerm = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);
				uiPerm.Assert();

				// Select all the tab groups for the pane.
				//
				if ( pane.IsUnpinned )
				{
					// If the pane is unpinned, then all we need to do, is show it in a flyout pane.
					// If the pane is currently in flyout mode, we don't want to reinitialize it.
					//
					if ( ! IsFlyoutPane( pane ) )
						this.ShowFlyoutPane( pane, true, true );
				}
				else if ( !pane.IsMdiChild )
				{
					// Go straight up the parent chain of the pane(s).
					//
					DockableGroupPane parent	= pane.Parent;
					DockablePaneBase child	= pane;
	
					while ( null != parent )
					{
						parent.SelectedTabPane = child;
		
						child = parent;
						parent = child.Parent;
					}
				}

				Control selectableControl = GetContainedSelectableControl( pane.Container );
            
				// If control contained in the container can be selected then make sure we 
				// set it as the ActiveControl, if not find the parent form, and set it as
				// the ActiveControl.
				//
				Control activeControlToSet = null;

				if ( null != selectableControl )
					activeControlToSet = selectableControl;
				else
					activeControlToSet = pane.Control;

				Form form = pane.Container.FindForm();

				if ( form != null )
				{
					// For Mdi children, activate the form first
					//
					if ( form.IsMdiChild )
						form.Activate();

					// Since the pane is inside a form, set the ActiveControl to be our 
					// calculated active control.
					//
					form.ActiveControl = activeControlToSet;
				}
				else
				{
					// If the pane is inside a user control, set the ActiveControl property
					// of the container control of that user control to our computed active
					// control.
					//
					IContainerControl p = pane.Container.GetContainerControl();
					if ( null != p )
						p.ActiveControl = activeControlToSet;
					else
						pane.Container.ActiveControl = activeControlToSet;
				}

				CodeAccessPermission.RevertAssert( );
				UIPermission fullControlPermission = new UIPermission( UIPermissionWindow.AllWindows );
				fullControlPermission.Assert( );
				activeControlToSet.Focus( );
				
				activated = true;
			}
			catch
			{
				activated = false;
			}

			return activated;
		}
		#endregion Pane Activation

		#region Font Properties

		private void OnHostControlFontChanged( object sender, EventArgs e )
		{
			this.InitializeControlFonts( );
			this.DirtyTabManagers( Utilities.TabManagerChangeType.Font );
		}

		private void InitializeControlFonts( )
		{
			if ( this.HostControl == null )
				return;

			Font hostControlFont = this.HostControl.Font;

			foreach ( UnpinnedTabArea unpinnedTabArea in this.UnpinnedTabAreas )
			{
				if ( null != unpinnedTabArea )
					unpinnedTabArea.Font = hostControlFont;
			}

			foreach ( WindowDockingArea wda in this.WindowDockingAreas )
			{
				if ( null != wda )
					wda.Font = hostControlFont;
			}

			if ( null != this.AutoHideControl )
				this.AutoHideControl.Font = hostControlFont;
		}
		#endregion  // Font Properties

		#region Method (Internal)

		#region CanHotTrack

		internal bool CanHotTrack
		{
			get
			{
				return ( this.HotTracking && ! this.DragManager.IsDragging && !this.IsUpdating );
			}
		}
		#endregion CanHotTrack

		#region IsHotTracking

		internal bool IsHotTracking( DockablePaneBase pane, HotTrackPaneArea area )
		{
			if ( !this.CanHotTrack )
				return false;

			return ( pane == this.hotTrackingPane && area == this.hotTrackingArea );
		}
		#endregion IsHotTracking

		#region [Internal] InternalMouseEnterElement

		internal void InternalMouseEnterElement( UIElementEventArgs e )
		{
			this.lastEnteredElement = e.Element;

			UIElement element = e.Element;
			if ( ( element is PaneCaptionUIElement )
				|| ( element is Infragistics.Win.UltraWinTabs.TabItemUIElement )
				|| ( element is PaneSlidingGroupUIElement ) )
			{
				// Use the GetContext method directly for better perf and code size.
				//
				this.hotTrackingPane = element.GetContext( typeof( DockablePaneBase ), true ) as DockablePaneBase;
			}
			else
				return;
			
			if ( element is PaneCaptionUIElement )
				this.hotTrackingArea = HotTrackPaneArea.Caption;
			else if ( element is Infragistics.Win.UltraWinTabs.TabItemUIElement )
				this.hotTrackingArea = HotTrackPaneArea.Tab;
            else if ( element is PaneSlidingGroupUIElement )
                this.hotTrackingArea = HotTrackPaneArea.SlidingGroup;

			if ( this.CanHotTrack )
				element.Invalidate();
		}
		#endregion [Internal] InternalMouseEnterElement

		#region [Internal] InternalMouseLeaveElement

		internal void InternalMouseLeaveElement( UIElementEventArgs e )
		{
			this.lastEnteredElement = null;

			UIElement element = e.Element;
			if ( (	element is PaneCaptionUIElement ) 
				|| ( element is Infragistics.Win.UltraWinTabs.TabItemUIElement )
				|| ( element is PaneSlidingGroupUIElement ) )
			{
				this.hotTrackingPane = null;
				this.hotTrackingArea = HotTrackPaneArea.None;

				if ( this.CanHotTrack )
					element.Invalidate();

				this.HideToolTip();
			}
		}
		#endregion [Internal] InternalMouseLeaveElement

		#endregion Method (Internal)


	}
	#endregion UltraDockManager
}
