using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Globalization;
using System.Security.Permissions;
using System.Text;
using Infragistics.Win.UltraWinDock.Design;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
    #region UltraDockManager Class

    public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISerializable
        , IDeserializationCallback, IImageListProvider
    {
        #region Public Methods

        #region InitializePaneControls

        /// <summary>
        /// Rebuilds the container lists from the current panes. After the panes are refreshed, each
        /// control list is emptied into its Unused pool, every container still referenced by a pane
        /// is pulled back, and whatever remains in a pool is destroyed. InitializeComponent calls
        /// this right after CreateManagedControls, which it depends on to fill the tab area slots.
        /// </summary>
        private void InitializePaneControls()
        {
            this.DockAreas.InitControl( this );
            this.ControlPanes.InitControl( this );

            // InitializeUnpinnedTabAreas reads all four tabAreas slots without a null check, so
            // CreateManagedControls must already have filled them.
            this.InitializeUnpinnedTabAreas();
            this.ReparentControl( this.AutoHideControl, this.HostControl );

            this.IncrementPanesCollectionVersion();
            this.UpdatePanesCollection();

            int index;

			// The loop runs backward because removing the pane at index i leaves indices below i
			// unchanged. For example, with three panes, removing index 2 still leaves indices 1
			// and 0 valid for the next passes.
			for ( index = this.ControlPanes.Count - 1; index >= 0; index-- )
			{
				DockableControlPane cp = this.ControlPanes[ index ];
				if ( cp.Control == null )
				{
                    this.ControlPanes.Remove( cp );
				}
			}

            // PaneAdded and ResumeLayout run for each dock area here, and they run again after the
            // container lists are rebuilt below.
            foreach (DockAreaPane _pane in this.DockAreas)
            {
                this.PaneAdded(_pane);
                _pane.ResumeLayout();
            }

            // This is a mark-and-sweep over three lists. Any exception is swallowed, so a failure
            // part way through leaves the later lists and pools unreconciled.
            try
            {
                foreach ( WindowDockingArea container in this.WindowDockingAreas )
                    this.UnusedWindowDockingAreas.Add( container );
                this.WindowDockingAreas.Clear();

                foreach (DockAreaPane _pane in this.DockAreas)
                {
					// Taking the container out of the unused pool keeps the sweep below from
					// destroying it while a pane still uses it.
					if (this.UnusedWindowDockingAreas.Contains(_pane.Container))
						this.UnusedWindowDockingAreas.Remove(_pane.Container);
                    this.WindowDockingAreas.Add(_pane.Container);
                }

                foreach ( DockableWindow c in this.DockableWindows )
                    this.UnusedDockableWindows.Add( c );
                this.DockableWindows.Clear();

                foreach (DockableControlPane _pane in this.ControlPanes)
                {
					if (this.UnusedDockableWindows.Contains(_pane.Container))
						this.UnusedDockableWindows.Remove(_pane.Container);
                    this.DockableWindows.Add(_pane.Container);
                }

                foreach ( FloatingWindowContainer c in this.FloatingWindows )
                    this.UnusedFloatingWindows.Add( c );
                this.FloatingWindows.Clear();

                foreach (DockAreaPane _pane in this.DockAreas)
                {
                    // Only dock areas that are not docked and have a container count here. Their
                    // floating window is taken to be the container's Parent, which is where
                    // CreateDockAreaContainer places a floating area's container.
                    if (_pane.DockedState != DockedState.Docked && _pane.Container != null)
                    {
						if (this.UnusedFloatingWindows.Contains(_pane.Container.Parent))
							this.UnusedFloatingWindows.Remove(_pane.Container.Parent);
                        this.FloatingWindows.Add(_pane.Container.Parent);
                    }
                }

				// The pane link is cleared before DestroyControl so that the discarded window no
				// longer refers to a live pane. DestroyControl first moves the window's child
				// controls to the host.
				foreach ( DockableWindow c in this.UnusedDockableWindows )
				{
					c.ControlPane = null;
					this.DestroyControl( c );
				}

				this.UnusedDockableWindows.Clear();

				foreach ( WindowDockingArea c in this.UnusedWindowDockingAreas )
				{
					c.DockAreaPane = null;
					this.DestroyControl( c );
				}

				this.UnusedWindowDockingAreas.Clear();

				// Floating containers keep no pane link here, so they are destroyed directly.
				foreach ( FloatingWindowContainer c in this.UnusedFloatingWindows )
					this.DestroyControl( c );
				
                this.UnusedFloatingWindows.Clear();
            }
            catch ( System.Exception ) { }


            // This second pass over the dock areas runs after the container lists have been
            // rebuilt.
            foreach (DockAreaPane _pane in this.DockAreas)
            {
                this.PaneAdded(_pane);
                _pane.ResumeLayout();
            }

            // Raises InitializePane, with false as its second argument, for each pane in the
            // refreshed dictionary that is not yet initialized.
            foreach (DictionaryEntry de in panesCollection)
            {
                DockablePaneBase pane = de.Value as DockablePaneBase;

                if (!pane.IsInitialized)
                    this.OnInitializePane(new InitializePaneEventArgs(pane, false));
            }
        }

        #endregion // InitializePaneControls    
      
        #region IsFloatingWindowVisible

        /// <summary>
        /// The checks run in order. The null pane check comes first so that the final IsVisible
        /// read is safe. After that, the manager's Visible, ShowFloatingWindows and the design-time
        /// hiding option can each hide the window regardless of the pane.
        /// </summary>
        internal bool IsFloatingWindowVisible( FloatingWindowContainer floater )
        {
			if (floater.DockAreaPane == null)
				return false;

            if ( !this.Visible || !this.ShowFloatingWindows )
                return false;

            if ( this.HideFloatingWindowsAtDesignTime && this.IsDesignMode )
                return false;

			return floater.DockAreaPane.IsVisible;
        }

		#endregion // IsFloatingWindowVisible

		#region IsMdiChildVisible

        /// <summary>
        /// Unlike the floating and docking area checks, this one does not read pane.IsVisible. Only
        /// the manager's visibility and the pane's own and ancestor closed state decide the result.
        /// </summary>
        internal bool IsMdiChildVisible( MdiChildFormBase mdiChild )
        {
			if (mdiChild.Pane == null)
				return false;

            if (!this.Visible || mdiChild.Pane.Closed || mdiChild.Pane.IsAncestorClosed)
                return false;

			return true;
        }

		#endregion // IsMdiChildVisible

		#region IsWindowDockingAreaVisible

        /// <summary>
        /// This needs a linked pane and a visible manager, and then it follows the pane's own
        /// IsVisible.
        /// </summary>
        internal bool IsWindowDockingAreaVisible( WindowDockingArea dockingArea )
        {
			if (dockingArea.DockAreaPane == null)
				return false;

            if ( !this.Visible )
                return false;

			return dockingArea.DockAreaPane.IsVisible;
        }

		#endregion // IsWindowDockingAreaVisible

		#region CreateDockAreaContainer

        /// <summary>
        /// Keeps the pane's existing container unless it is missing or disposed. In that case
        /// CreateDockingArea supplies one from the pool or a new one, it is linked both ways to the
        /// pane, and it takes the pane's size. A floating pane's area is placed in a new floating
        /// window; any other area goes on the host control.
        /// </summary>
        private WindowDockingArea CreateDockAreaContainer( DockAreaPane pane )
        {
            bool isFloatingPane = pane.DockedLocation == DockedLocation.Floating;

            WindowDockingArea container = pane.Container;

			if (container == null || container.Disposing || container.IsDisposed)
			{
				container = this.CreateDockingArea();
				container.DockAreaPane = pane;
				pane.Container = container;
				container.Size = pane.Size;

				if (isFloatingPane)
				{
					FloatingWindowContainer floater = this.CreateFloatingWindow();

					// null when the window can't be made for lack of trust: the area stays without one
					if (null != floater)
					{
						// The container goes into the floater before the floater's owner is set
						// and before Initialize is called with the pane.
						this.ReparentControl(container, floater);

						floater.Owner = this.hookedHostControlForm;
						floater.Initialize(pane);
					}
				}
				else
					this.ReparentControl(container, this.HostControl);
			}
            // The dock style is reapplied even to a reused container, so it follows the pane's
            // current DockedLocation.
            container.Dock = DockAreaPane.DockedLocationToDockStyle(pane.DockedLocation);

			return container;
        }

		#endregion // CreateDockAreaContainer

		#region FindPane

        /// <summary>
        /// Serves as the criteria callback for InitializeControlPanesCollection. It adds each
        /// control pane to the collection passed as criteria and skips duplicates. It always
        /// returns false, so FindPaneWithCriteria visits every pane and returns null.
        /// </summary>
        private bool AddControlPaneToCollection( DockablePaneBase pane, object collection )
        {
            DockableControlPane cPane = pane as DockableControlPane;
            if ( null != cPane )
            {
                DockableControlPanesCollection panes = collection as DockableControlPanesCollection;
                if ( null != panes && !panes.Contains( cPane ) )
                    panes.Add( cPane );
            }

            return false;
        }

        /// <summary>
        /// The comparison is case-sensitive and uses the current culture. A non-string id becomes
        /// null, and string.Compare treats two nulls as equal.
        /// </summary>
        private bool DoesPaneIdMatch( DockablePaneBase pane, object id )
        {
            return 0 == string.Compare( id as string, pane.InternalIdString, false, CultureInfo.CurrentCulture );
        }

        private bool DoesPaneKeyMatch( DockablePaneBase pane, object key )
        {
            return 0 == string.Compare( key as string, pane.Key, false, CultureInfo.CurrentCulture );
        }

        /// <summary>
        /// Refreshes the pane dictionary, then returns the first entry, in dictionary order, that
        /// the delegate accepts. Entries whose value is not a pane are skipped. If no entry
        /// matches, the result is null. A null delegate throws ArgumentNullException with a
        /// resource message.
        /// </summary>
        private DockablePaneBase FindPaneWithCriteria( object criteria, DoesPaneMeetCriteria criteriaCheck )
        {
            if ( null == criteriaCheck )
                throw new ArgumentNullException( SR.GetString( "LE_V2_Exception_48" ) );

            this.UpdatePanesCollection();

            foreach ( DictionaryEntry entry in this.panesCollection )
            {
                DockablePaneBase pane = entry.Value as DockablePaneBase;
                if ( null != pane )
                {
                    if ( criteriaCheck( pane, criteria ) )
                        return pane;
                }
            }

            return null;
        }

        #endregion // FindPane

        #region InitializeComponent

        /// <summary>
        /// This is true only while the body of InitializeComponent runs.
        /// </summary>
        internal bool InitializingComponent
        {
            get { return this.initializingComponent; }
        }

        /// <summary>
        /// Does nothing while base class settings are loading. BeginUpdate and EndUpdate are called
        /// only when no update was already open, so an outer update is not ended early. The
        /// initializing flag is cleared just for InitializePaneControls, which makes IsInitialized
        /// true during that call. The active pane is nulled and then recomputed once the host form
        /// is hooked.
        /// </summary>
        internal void InitializeComponent()
        {           
            if (this.loadingBaseClassSettings)
                return;

            this.initializing = true;
            this.initializingComponent = true;

            bool oldUpdateValue = this.IsUpdating;
            if (!oldUpdateValue)
                this.BeginUpdate();

            if ( null != this.HostControl )
            {
                this.CreateManagedControls();

                this.initializing = false;

                this.InitializePaneControls();
                this.initializing = true;

                this.InitializeContextMenus();
                this.InitializeControlFonts();
            }

			if ( null != this.autoHideControl )
				this.autoHideControl.Visible = false;

            this.HookHostControl();

            this.activePane = null;
            this.InitializeHostFormActivationState();
            this.NotifyPossibleActivePaneChange();

            this.InitializeAllowDrop( this.AllowDrop );
            if (!oldUpdateValue)
                this.EndUpdate();
            this.initializing = false;
            this.initializingComponent = false;
        }

        #endregion // InitializeComponent

        #region UninitializeComponent

        /// <summary>
        /// This is set only inside UninitializeComponent's teardown, and its finally block clears
        /// it even when an exception escapes.
        /// </summary>
        internal bool IsUnhooking
        {
            get { return this.isUnhooking; }
        }

        /// <summary>
        /// Does nothing when there is no host control. The host is unhooked first. Then the
        /// containers are removed for the control panes and the dock areas, the MDI children are
        /// disposed after their context menus are removed, and the tab areas and the auto-hide
        /// control are destroyed.
        /// </summary>
        private void UninitializeComponent()
        {
            if ( null == this.HostControl )
                return;

            bool oldUpdateValue = this.IsUpdating;
            // ResumeLayout runs at the end only when this SuspendLayout call returned false.
            // Likewise, EndUpdate runs only if this method began the update.
            bool wasLayoutSuspended = this.SuspendLayout();

            if ( !oldUpdateValue )
                this.BeginUpdate();

            try
            {
                this.isUnhooking = true;

                this.UnhookHostControl();

                foreach ( DockableControlPane pane in this.ControlPanes )
                {
                    // IsBeingRepositioned is set only around each container removal and is cleared
                    // right after it.
                    pane.IsBeingRepositioned = true;
                    this.RemoveControlPaneContainer( pane );
                    pane.IsBeingRepositioned = false;
                }

                foreach ( DockAreaPane pane in this.DockAreas )
                    this.RemoveDockAreaContainer( pane );

                foreach ( MdiChildFormBase mdiChild in this.MdiChildForms )
                {
                    this.RemoveContextMenu( mdiChild );
                    mdiChild.Dispose();
                }

                this.DestroyManagedControls();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.isUnhooking = false;
            }

            if ( !oldUpdateValue )
                this.EndUpdate();

            if ( !wasLayoutSuspended )
                this.ResumeLayout();
        }

        #endregion // UninitializeComponent

        #region IsInitializing

        /// <summary>
        /// This is false inside InitializePaneControls even while InitializeComponent is running,
        /// because that method clears the flag around the call.
        /// </summary>
        internal bool IsInitializing
        {
            get { return this.initializing; }
        }

        #endregion // IsInitializing

        #region IsInitialized 

        /// <summary>
        /// This is simply the negation of IsInitializing.
        /// </summary>
        internal bool IsInitialized
        {
            get { return false == this.initializing; }
        }

        #endregion // IsInitialized 

        #region DestroyManagedControls

        /// <summary>
        /// Does nothing while base class settings load. Tab areas lose their context menus before
        /// being destroyed. The array is then replaced with four null slots, so HasUnpinnedTabAreas
        /// becomes false and the next CreateManagedControls builds the areas again. Clearing
        /// autoHideControl likewise lets CreateAutoHideControl create a new one.
        /// </summary>
        private void DestroyManagedControls()
        {
            if (this.loadingBaseClassSettings)
                return;

            foreach ( UnpinnedTabArea tabArea in this.tabAreas )
            {
                this.RemoveContextMenu( tabArea );
                this.DestroyControl( tabArea );
            }
            this.tabAreas = new UnpinnedTabArea[4];

            if ( null != this.autoHideControl )
            {
                this.DestroyControl( this.autoHideControl );
                this.autoHideControl = null;
            }
        }

        #endregion // DestroyManagedControls    
      
        #region DesignerHost

        /// <summary>
        /// Returns null when no designer host service is available. The creation and destruction
        /// paths branch on that null.
        /// </summary>
        private System.ComponentModel.Design.IDesignerHost DesignerHost
        {
            get 
            {
                return this.GetService( typeof( System.ComponentModel.Design.IDesignerHost ) ) as System.ComponentModel.Design.IDesignerHost;				
            }
        }
        
        #endregion // DesignerHost
        
        #region DestroyControl

        /// <summary>
        /// For dockable windows, docking areas and the auto-hide control, the child controls are
        /// first moved to the host so they survive. After that an inherited design component is
        /// only hidden and pooled, while any other control is destroyed through the designer host
        /// or, outside a designer, detached and disposed.
        /// </summary>
        private void DestroyControl( System.Windows.Forms.Control control )
        {
            if ( null == control )
                return;

			System.ComponentModel.Design.IDesignerHost host = this.DesignerHost;

			// The children are copied into an ArrayList before the loop, because each reparent
			// removes a child from control.Controls and the live collection would change during
			// enumeration.
			if ( control is DockableWindow || control is WindowDockingArea || control is AutoHideControl )
			{
                // move children of the dockable window so that we don't lose them
                foreach ( System.Windows.Forms.Control child in new System.Collections.ArrayList( control.Controls ) )
                {
                    if ( null == child )
                        continue;

                    // move childrens children of a dockable window first since
                    // a dockable window contains a panel control that contains
                    // the user control. The user control inside of the panel is
                    // what we want to preserve
                    if ( child is DockableWindow )
                    {
                        foreach ( System.Windows.Forms.Control grandChild in new System.Collections.ArrayList( child.Controls ) )
                        {
                            if ( null != grandChild && false == grandChild.Disposing && false == grandChild.IsDisposed )
                                this.ReparentControl( grandChild, this.HostControl );
                        }                        
                    }

                    if ( false == child.Disposing && false == child.IsDisposed )
                        this.ReparentControl( child, this.HostControl );
                }
			}

			// This check follows the child rescue, so the children of an already disposed
			// container are still moved to the host.
			if ( control.IsDisposed )
				return;

			// Inherited controls are never destroyed here. They are hidden and, unless the manager
			// is disposing, added once to the pool that matches their type. An inherited
			// AutoHideControl is only hidden.
			if ( this.IsInheritedDesignComponent( control ) )
			{
				control.Visible = false;

				if ( false == this.IsDisposing )
				{
                    if ( control is DockableWindow && false == this.UnusedDockableWindows.Contains( control ) )
                        this.UnusedDockableWindows.Add( control );
                    else if ( control is WindowDockingArea && false == this.UnusedWindowDockingAreas.Contains( control ) )
                        this.UnusedWindowDockingAreas.Add( control );
                    else if ( control is UnpinnedTabArea && false == this.UnusedUnpinnedTabAreas.Contains( control ) )
                        this.UnusedUnpinnedTabAreas.Add( control );
				}
			}
            else
            {
				// Any exception from DestroyComponent is swallowed, so the control may remain.
				if ( null != host )
				{
					try
					{
						host.DestroyComponent( control );
					}
					catch { }
				}
				else
				{
					// Removing the control from its parent before Dispose goes through
					// ReparentControl's focus handling. A control that is already disposing is
					// left alone.
					if ( !control.Disposing )
					{
						this.ReparentControl( control, null );
						control.Dispose();
					}
				}
            }
        }        

        #endregion // DestroyControl

        #region IsInheritedDesignComponent

        /// <summary>
        /// Returns false outside a designer. A DockableControlDesignerBase designer answers
        /// directly. Otherwise the inheritance service decides: Inherited or InheritedReadOnly
        /// gives true, and a missing service gives false.
        /// </summary>
        internal bool IsInheritedDesignComponent( System.ComponentModel.Component component )
        {
            System.ComponentModel.Design.IDesignerHost host = this.DesignerHost;
            if ( null == host )
                return false;

            Infragistics.Win.UltraWinDock.Design.DockableControlDesignerBase designer =
            host.GetDesigner( component ) as
            Infragistics.Win.UltraWinDock.Design.DockableControlDesignerBase;

            if ( null != designer )
                return designer.IsInheritedControl;

            System.ComponentModel.Design.IInheritanceService srv =
            this.GetService( typeof( System.ComponentModel.Design.IInheritanceService ) )
                as System.ComponentModel.Design.IInheritanceService;

            if ( null == srv )
                return false;

            System.ComponentModel.InheritanceAttribute attr =
            srv.GetInheritanceAttribute( component );

            return
            attr == System.ComponentModel.InheritanceAttribute.Inherited ||
            attr == System.ComponentModel.InheritanceAttribute.InheritedReadOnly;
        }

        #endregion // IsInheritedDesignComponent

        #region IsInheritedReadOnly

        /// <summary>
        /// Applies to the manager itself, and only InheritedReadOnly counts, not plain Inherited.
        /// </summary>
        private bool IsInheritedReadOnly
        {
            get
            {
                System.ComponentModel.Design.IInheritanceService srv =
                    this.GetService( typeof( System.ComponentModel.Design.IInheritanceService ) )
                    as System.ComponentModel.Design.IInheritanceService;

                if ( null == srv )
                    return false;

                System.ComponentModel.InheritanceAttribute attr =
                    srv.GetInheritanceAttribute( this );

                return attr == System.ComponentModel.InheritanceAttribute.InheritedReadOnly;
            }
        }

        #endregion // IsInheritedReadOnly        
      
        #region CreateControl

        /// <summary>
        /// Returns null for a null type, for a type not derived from Control (Control itself fails
        /// IsSubclassOf), and whenever there is no designer host. Callers then construct the
        /// control themselves.
        /// </summary>
        private System.Windows.Forms.Control CreateControl( System.Type type, string name )
        {
            if ( null == type || false == type.IsSubclassOf( typeof( System.Windows.Forms.Control ) ) )
                return null;

            System.ComponentModel.Design.IDesignerHost host = this.DesignerHost;
            if ( null != host )
                return host.CreateComponent( type, name ) as System.Windows.Forms.Control;

            return null;
        }

        #endregion // CreateControl

        #region CreateUnpinnedTabArea

        /// <summary>
        /// This is true if any one slot is filled, so CreateManagedControls creates the four areas
        /// only when all the slots are empty.
        /// </summary>
        private bool HasUnpinnedTabAreas
        {
            get
            {
                foreach ( UnpinnedTabArea area in this.tabAreas )
                    if ( null != area )
                        return true;

                return false;
            }
        }

        /// <summary>
        /// For a host named Form1 and DockedSide.Left, this yields "_Form1UnpinnedTabAreaLeft".
        /// HostControl must be set.
        /// </summary>
        internal string GetUnpinnedTabAreaName( DockedSide side )
        {
            string hostName = this.HostControl.Name;
            return String.Format( "_{0}UnpinnedTabArea{1}", hostName, side.ToString() );
        }

        /// <summary>
        /// A pooled area whose Dock matches the side is registered through SetTabArea and returned
        /// without being reparented or given a new owner. Otherwise a named area is created through
        /// the designer or constructed directly, docked, owned, registered and placed on the host.
        /// </summary>
        private void CreateUnpinnedTabArea( DockedSide side )
        {
            UnpinnedTabArea control = null;

            // see if we have an unused tab area
            if ( this.UnusedUnpinnedTabAreas.Count > 0 )
            {
                DockStyle dockStyle = DockedSideToDockStyle( side );
                foreach ( UnpinnedTabArea area in this.UnusedUnpinnedTabAreas )
                {
                    // if it matches the side we just want, then we'll use it
                    if ( area.Dock == dockStyle )
                    {
                        control = area;
                        break;
                    }
                }

                // if we found one, remove it from the unused list and hook 
                // it back in
                if ( null != control )
                {
                    // The area is taken out of the pool so that it cannot be handed out twice.
                    this.UnusedUnpinnedTabAreas.Remove( control );
                    this.SetTabArea( control );
                    return;
                }
            }

            string name = this.GetUnpinnedTabAreaName( side );
            control = CreateControl( typeof( UnpinnedTabArea ), name ) as UnpinnedTabArea;
            if ( null == control )
            {
                control = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
                control.Name = name;
            }
            control.Dock = DockedSideToDockStyle( side );
            control.Owner = this;
            this.SetTabArea( control );
            this.ReparentControl( control, this.HostControl );
        }

        #endregion // CreateUnpinnedTabArea    
    
        #region ReparentControl

        /// <summary>
        /// Moves a control to newParent, or detaches it when newParent is null. The move is skipped
        /// for a null or disposed control, a disposed target, a designer with no root component,
        /// or, at runtime while the manager disposes, any target other than the host. Every
        /// exception inside the move is swallowed, so a failure leaves the control wherever it got
        /// to.
        /// </summary>
        internal void ReparentControl( System.Windows.Forms.Control control, System.Windows.Forms.Control newParent )
        {
            if ( null == control )
                return;

            if ( null != this.DesignerHost && null == this.DesignerHost.RootComponent )
                return;

			if ( !this.IsDesignMode && this.IsDisposing && newParent != this.HostControl )
				return;

            if ( control.Disposing || control.IsDisposed )
                return;

            if ( null != newParent )
            {
                if ( newParent.IsDisposed || newParent.Disposing )
                    return;
            }

			// force control creation
			if ( false == control.IsHandleCreated ||  false == control.Created )
			{
				try
				{
					// Reading Handle creates the window handle, and CreateControl then creates the
					// control and its children. Any failure is ignored.
					IntPtr hwnd = control.Handle;
					control.CreateControl();
				}
				catch { }
			}

			// force target control creation as well (as long as it's not a Form
			// since a form runs the risk of autoactivating itself...
			if ( null != newParent && false == newParent.IsHandleCreated && false == newParent is System.Windows.Forms.Form )
			{
				try
				{
					IntPtr hwnd = newParent.Handle;
					newParent.CreateControl();
				}
				catch { }
			}


            try
            {
                UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
                perm.Assert();

                System.Windows.Forms.Control oldParent = control.Parent;
                // When the parent is unchanged, only membership is ensured and tree tooltips are
                // reset, so no focus or layout work happens.
                if ( oldParent == newParent )
                {
                    if ( null != newParent && false == newParent.Contains( control ) )
                        newParent.Controls.Add( control );

                    this.ResetTreeToolTips( control );
                    return;
                }

                if ( null != oldParent )
                {
                    // At runtime, if the control or one of its descendants is active in its old
                    // form, focus moves to the old parent. An inner container control that still
                    // reports the control as active is then cleared.
                    Form form = oldParent.FindForm();
                    if (false == this.IsDesignMode && form != null && this.ContainsActiveControl( control, form ) )
                    {
                        try
                        {
                            form.ActiveControl = control.Parent;

                            // notify the container control if it's not the form
                            IContainerControl cont = control.GetContainerControl();
                            if ( cont != null && cont != form && ContainsActiveControl( control ) )
                                cont.ActiveControl = null;
                        }
                        catch
                        {
                        }
                    }

                    oldParent.Controls.Remove( control );
                    control.Parent = null;
                }

                if ( null != newParent )
                {
                    // Layout is suspended on the parent and its form while the control is added.
                    // ResumeLayout(false) then releases both without forcing an immediate layout
                    // pass.
                    newParent.SuspendLayout();
                    Form newParentForm = newParent.FindForm();
                    if ( null != newParentForm )
                        newParentForm.SuspendLayout();

                    newParent.Controls.Add( control );
                    control.Parent = newParent;

                    if ( null != newParentForm )
                    {
                        newParent.ResumeLayout( false );
                        newParentForm.ResumeLayout( false );
						// At runtime the new parent's form is activated after every move into a
						// control that sits on a form.
						if ( false == this.IsDesignMode )
							newParentForm.Activate();
                    }
                    else
                    {
                        newParent.ResumeLayout( false );
                    }
                }
                else
                    control.Parent = null;

                this.ResetTreeToolTips( control );

                // Fix for bug where changing the options of a data bound
                // multiline textbox can make the control not take
                // allow scrolling.        
                //
                // VS's designer tries to fix this by changing the ScrollBars
                // property of the control but it fails when set back to its
                // 'old' value. If we reset it after we set it back to its
                // 'old' value, then things seem to work ok.
                //
                if ( this.DesignMode )
                {
                    System.Windows.Forms.TextBox textBox = control as System.Windows.Forms.TextBox;
                    if ( null != textBox )
                    {
                        System.Windows.Forms.ScrollBars temp = textBox.ScrollBars;
                        
                        if ( temp == System.Windows.Forms.ScrollBars.None )
                            textBox.ScrollBars =System.Windows.Forms.ScrollBars.Both;
                        else
                            textBox.ScrollBars =System.Windows.Forms.ScrollBars.None;

                        textBox.ScrollBars = temp;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Follows the ActiveControl chain down through nested ContainerControls. It returns true
        /// as soon as the active control is the given control or lies inside it, and false at the
        /// first active control that is not a container.
        /// </summary>
        private bool ContainsActiveControl( System.Windows.Forms.Control control, System.Windows.Forms.ContainerControl container )
        {
            if ( null == control || null == container )
                return false;

            System.Windows.Forms.Control temp = container.ActiveControl;
            if ( temp == control || control.Contains( temp ) )
                return true;

            if ( temp is System.Windows.Forms.ContainerControl )
                return this.ContainsActiveControl(control, temp as System.Windows.Forms.ContainerControl );

            return false;
        }

		/// <summary>
		/// Walks up the Parent chain from the container's active control. It returns true when the
		/// given control is that active control or one of its ancestors.
		/// </summary>
		private static bool ContainsActiveControl(System.Windows.Forms.Control control)
		{
			System.Windows.Forms.IContainerControl cont = control.GetContainerControl();

			if (cont == null)
				return false;

			System.Windows.Forms.Control temp = cont.ActiveControl;

			while (temp != null)
			{
				if (temp == control)
					return true;

				temp = temp.Parent;
			}

			return false;
		}

        /// <summary>
        /// Searches the control tree recursively. A TreeView has its tooltips reset and its
        /// children are not visited; any other control passes the call to each child.
        /// </summary>
        internal void ResetTreeToolTips( System.Windows.Forms.Control control )
        {
            if (control is System.Windows.Forms.TreeView)
            {
                NativeWindowMethods.ResetTreeTooltips(control as System.Windows.Forms.TreeView);
            }
            else
            {
                foreach (System.Windows.Forms.Control child in control.Controls)
                {
                    this.ResetTreeToolTips(child);
                }
            }

        }
        #endregion // ReparentControl
        
        #region AutoHide

        /// <summary>
        /// For a host named Form1, this yields "_Form1AutoHideControl". HostControl must be set.
        /// </summary>
        internal string GetAutoHideControlName()
        {
            string hostName = this.HostControl.Name;
            return String.Format( "_{0}AutoHideControl", hostName );
        }

        /// <summary>
        /// Returns early when an auto-hide control already exists, including one adopted through
        /// ManagedControlInitialized. Otherwise it creates one through the designer or directly,
        /// sets the owner and places it on the host.
        /// </summary>
        private void CreateAutoHideControl()
        {
            if ( null != this.AutoHideControl )
                return;

            string name = this.GetAutoHideControlName();
            this.autoHideControl = this.CreateControl( typeof( AutoHideControl ), name ) as AutoHideControl;
            if ( null == this.autoHideControl )
            {
                this.autoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
                this.autoHideControl.Name = name;
            }

            this.autoHideControl.Owner = this;
            this.ReparentControl( this.autoHideControl, this.HostControl );
        }

        #endregion // AutoHide     
   
        #region CreateManagedControls

        /// <summary>
        /// Creates the areas in the order Left, Right, Top, Bottom, and only when no slot is
        /// filled. The auto-hide control is ensured in every case.
        /// </summary>
        private void CreateManagedControls()
        {
            if ( false == this.HasUnpinnedTabAreas )
            {
                this.CreateUnpinnedTabArea( DockedSide.Left );
                this.CreateUnpinnedTabArea( DockedSide.Right );
                this.CreateUnpinnedTabArea( DockedSide.Top );
                this.CreateUnpinnedTabArea( DockedSide.Bottom );
            }            

            this.CreateAutoHideControl();
        }

        #endregion // CreateManagedControls

        #region CreateDockingArea

        /// <summary>
        /// Pops the most recently pooled area. A disposed one is dropped, and the method recurses
        /// to try the next until the pool is empty, which leads to creation. Every area returned
        /// gets a context menu, AllowDrop when it may be set, the host font, a place in
        /// WindowDockingAreas and the manager as owner.
        /// </summary>
        private WindowDockingArea CreateDockingArea()
        {
            WindowDockingArea container = null;
            if ( this.UnusedWindowDockingAreas.Count > 0 )
            {
                int index = this.UnusedWindowDockingAreas.Count - 1;
                container = this.UnusedWindowDockingAreas[index] as WindowDockingArea;
                this.UnusedWindowDockingAreas.RemoveAt( index );

                if ( container.IsDisposed || container.Disposing )
                    return this.CreateDockingArea();
            }
            else
            {
                System.ComponentModel.Design.IDesignerHost host = this.DesignerHost;
                if ( null != host )
                    container = host.CreateComponent( typeof( WindowDockingArea ) ) as WindowDockingArea;
                else
                    container = new WindowDockingArea();
            }

            this.InitializeContextMenu( container );
            if ( this.CanSetAllowDrop )
                container.AllowDrop = this.AllowDrop;

            if ( null != this.HostControl )
                container.Font = this.HostControl.Font;

            this.WindowDockingAreas.Add( container );
            container.Owner = this;
            return container;
        }

        #endregion // CreateDockingArea

        #region CreateFloatingWindow

        /// <summary>
        /// Creates an instance of a floating window container in an unmanaged context
        /// </summary>
        private FloatingWindowContainer CreateUnmanagedFloatingWindowContainer()
        {
            return new FloatingWindowContainerEx();
        }

        /// <summary>
        /// Reuses the last pooled floater without a disposal check. Otherwise it asserts unmanaged
        /// code permission and builds FloatingWindowContainerEx. If that throws, the assert is
        /// reverted and a plain FloatingWindowContainer is built, but only when the AllWindows UI
        /// permission can be demanded; otherwise the method returns null, and
        /// CreateDockAreaContainer leaves the area without a floating window.
        /// </summary>
        private FloatingWindowContainer CreateFloatingWindow()
        {
            FloatingWindowContainer floater = null;
            if (this.UnusedFloatingWindows.Count > 0)
            {
                int index = this.UnusedFloatingWindows.Count - 1;
                floater = this.UnusedFloatingWindows[index] as FloatingWindowContainer;
                this.UnusedFloatingWindows.RemoveAt(index);
            }
            else
            {
                // try a standard creation in case we are in 
                // an unmanaged context
                System.Security.Permissions.SecurityPermission secPerm =
                    new System.Security.Permissions.SecurityPermission(
                    System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode
                    );

                try
                {
                    secPerm.Assert();
                    floater = CreateUnmanagedFloatingWindowContainer();
                }
                catch
                {
                    // Reverts the unmanaged code assert made in the try block before the UI
                    // permission check runs.
                    System.Security.CodeAccessPermission.RevertAssert();

                    // make sure we have appropriate level of trust
                    UIPermission uiPerm = new UIPermission( UIPermissionWindow.AllWindows );
                    try
                    {
                        uiPerm.Assert();
                        uiPerm.Demand();
                    }
                    catch
                    {
                        // returning null will alert the client code that they are in a totally unmanaged
                        // context and will not be able to create the control at all
                        return null;
                    }

                    floater = new FloatingWindowContainer();
                }
            }

            if (this.CanSetAllowDrop)
                floater.AllowDrop = this.AllowDrop;

            this.FloatingWindows.Add(floater);

            return floater;
        }
        
        #endregion // CreateFloatingWindow

        #region CreateDockableWindow

        /// <summary>
        /// Follows the same pool-then-create steps as CreateDockingArea, including the recursion
        /// past disposed pooled windows, but it does not copy the host font.
        /// </summary>
        private DockableWindow CreateDockableWindow()
        {
            DockableWindow window = null;
            if ( this.UnusedDockableWindows.Count > 0 )
            {
                int index = this.UnusedDockableWindows.Count - 1;
                window = this.UnusedDockableWindows[index] as DockableWindow;
                this.UnusedDockableWindows.RemoveAt( index );

                if ( window.IsDisposed || window.Disposing )
                    return this.CreateDockableWindow();
            }
            else
            {
                System.ComponentModel.Design.IDesignerHost host = this.DesignerHost;
                if ( null != host )
                    window = host.CreateComponent( typeof( DockableWindow ) ) as DockableWindow;
                else
                    window = new DockableWindow();
            }

            this.InitializeContextMenu( window );
            if ( this.CanSetAllowDrop )
                window.AllowDrop = this.AllowDrop;

            this.DockableWindows.Add( window );
            window.Owner = this;
            return window;
        }

        #endregion // CreateDockableWindow    
      
        #region CreatePaneContainer

        /// <summary>
		/// Creates a container <see cref="DockableWindow"/> for the specified pane and hooks it into the specified <see cref="WindowDockingArea"/>
		/// </summary>
        private void CreatePaneContainer( DockableControlPane pane, WindowDockingArea dockingArea )
        {
            // Keeps the pane's container unless it is missing or disposed, in which case a pooled
            // or new window is linked both ways to the pane.
            DockableWindow container = pane.Container;

			if (container == null || container.Disposing || container.IsDisposed)
			{
				container = this.CreateDockableWindow();
				container.ControlPane = pane;
				pane.Container = container;
			}

            container.Enabled = this.Enabled;
            container.Dock = DockStyle.None;
            // The container is shown only when both the manager and the pane are visible.
            container.Visible = this.Visible && pane.IsVisible;

            // The container is placed in the docking area first, and then the pane's control is
            // placed inside the container.
            this.ReparentControl( pane.Container, dockingArea );
            this.ReparentControl( pane.Control, pane.Container );
        }

        #endregion // CreatePaneContainer

        #region CreateMdiChildForm

        /// <summary>
        /// Creates an instance of an mdi child form
        /// </summary>
        private MdiChildFormBase CreateUnmanagedMdiChildForm(DockableControlPane pane)
        {
            return new MdiChildForm(pane, this);
        }
        
        /// <summary>
        /// MDI children are never pooled. This uses the same trust fallback as
        /// CreateFloatingWindow, so it can return null. Each form it creates is added to
        /// MdiChildForms, which UninitializeComponent disposes.
        /// </summary>
        private MdiChildFormBase CreateMdiChildForm( DockableControlPane pane )
		{
            MdiChildFormBase mdiChild = null;

            // try a standard creation in case we are in 
            // an unmanaged context
            System.Security.Permissions.SecurityPermission secPerm =
                new System.Security.Permissions.SecurityPermission(
                System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode
                );

            try
            {
                secPerm.Assert();
                mdiChild = CreateUnmanagedMdiChildForm( pane );
            }
            catch
            {
                System.Security.CodeAccessPermission.RevertAssert();

                // make sure we have appropriate level of trust
                UIPermission uiPerm = new UIPermission( UIPermissionWindow.AllWindows );
                try
                {
                    uiPerm.Assert();
                    uiPerm.Demand();
                }
                catch
                {
                    // returning null will alert the client code that they are in a totally unmanaged
                    // context and will not be able to create the control at all
                    return null;
                }

                mdiChild = new MdiChildFormBase( pane, this );
            }

            this.InitializeContextMenu( mdiChild );

            if ( this.CanSetAllowDrop )
                mdiChild.AllowDrop = this.AllowDrop;

            this.MdiChildForms.Add( mdiChild );

            return mdiChild;
		}

        #endregion // CreateMdiChildForm

        #region IsDisposing

        internal bool IsDisposing
        {
            get
            {
                return this.isDisposing;
            }
        }

        #endregion // IsDisposing

        #region ManagedControlInitialized

        /// <summary>
        /// Sorts a control handed to the manager by type. A tab area with Dock None goes to the
        /// pool, and any other tab area fills its slot. An unknown docking area or dockable window
        /// is pooled, and a docking area's Dock is reset to None. An auto-hide control replaces the
        /// current field. Other controls are ignored.
        /// </summary>
        protected override void ManagedControlInitialized( System.Windows.Forms.Control control )
        {
            if ( null == control )
                return;

            if ( control is UnpinnedTabArea )
            {
                if ( control.Dock == DockStyle.None )
                {
                    // Unlike the docking area and dockable window branches, this branch does not
                    // check the pool for duplicates.
                    UnusedUnpinnedTabAreas.Add( control );
                    return;
                }

                this.SetTabArea( (UnpinnedTabArea)control );
            }
            else if ( control is WindowDockingArea )
            {
                if ( this.WindowDockingAreas.Contains( control ) ||
                     this.UnusedWindowDockingAreas.Contains( control ) )
                     return;

                UnusedWindowDockingAreas.Add( control );
                control.Dock = DockStyle.None;
            }
            else if ( control is DockableWindow )
            {
                if ( this.DockableWindows.Contains( control ) ||
                    this.UnusedDockableWindows.Contains( control ) )
                    return;

                UnusedDockableWindows.Add( control );
            }
            else if ( control is AutoHideControl )
            {
                this.autoHideControl = (AutoHideControl)control;
            }
        }

        #endregion // ManagedControlInitialized
              
      
        #region InitializeControlPanesCollection

        /// <summary>
        /// Uses FindPaneWithCriteria as a visit-all loop. The callback always returns false, so
        /// every control pane in the dictionary is added to ControlPanes once.
        /// </summary>
        private void InitializeControlPanesCollection()
        {
            this.FindPaneWithCriteria( this.ControlPanes, new DoesPaneMeetCriteria( this.AddControlPaneToCollection ) );
        }

        private void InitializeUnpinnedTabAreas()
        {
            // Covers exactly four slots and expects each of them to be filled.
            for ( int i = 0; i < 4; i++ )
            {
                UnpinnedTabArea area = this.tabAreas[ i ];

                area.Enabled = this.Enabled;
                area.Visible = this.IsUnpinnedTabAreaVisible( area );
            }
        }

        #endregion // InitializeControlPanesCollection

        #region IsUnpinnedTabAreaVisible

        /// <summary>
        /// An area shows only when the manager is visible, ShowUnpinnedTabAreasResolved is True,
        /// and the area holds at least one tab group. An empty area stays hidden.
        /// </summary>
        internal bool IsUnpinnedTabAreaVisible( UnpinnedTabArea tabArea )
        {
            if ( null == tabArea )
                return false;

            return this.Visible && DefaultableBoolean.True == this.ShowUnpinnedTabAreasResolved && tabArea.TabGroups.Count > 0;
        }

        #endregion // IsUnpinnedTabAreaVisible

        #region GetUnpinnedAreaForPane

        /// <summary>
        /// The pane must have a DockAreaPane. Its docked location is mapped to a DockStyle and
        /// matched against each area's Dock, and the result is null when no area matches.
        /// </summary>
        private UnpinnedTabArea GetUnpinnedAreaForPane( DockableControlPane pane )
        {
            DockStyle dockStyle = DockAreaPane.DockedLocationToDockStyle( pane.DockAreaPane.DockedLocation );

            foreach ( UnpinnedTabArea area in this.UnpinnedTabAreas )
            {
                if ( dockStyle == area.Dock )
                    return area;
            }
            return null;
        }

        #endregion // GetUnpinnedAreaForPane

        #region ResetUnpinnedTabAreaVisibility

        /// <summary>
        /// Reapplies IsUnpinnedTabAreaVisible to each area and skips null slots, which
        /// DestroyManagedControls leaves behind.
        /// </summary>
        private void ResetUnpinnedTabAreaVisibility()
        {
            foreach (UnpinnedTabArea area in this.UnpinnedTabAreas)
            {
                if (null != area)
                    area.Visible = this.IsUnpinnedTabAreaVisible( area );
            }            
        }

        #endregion // ResetUnpinnedTabAreaVisibility

        #endregion // Public Methods
    }

    #endregion // UltraDockManager Class
}
