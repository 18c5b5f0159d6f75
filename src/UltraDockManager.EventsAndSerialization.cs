namespace Infragistics.Win.UltraWinDock
{
	#region Using directives

	using System;
	using System.Reflection;
	using System.Runtime.Serialization.Formatters.Soap;
	using System.Runtime.Serialization;
	using System.Runtime.Versioning;
	using System.IO;
	using System.Security.Permissions;
	using System.Text;

	// System Imports
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing.Design;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Windows.Forms;

	// Infragistics Imports
	using Infragistics.Win;

	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;

	#endregion //Using directives

    
	/// <summary>
	/// The <b>UltraDockManager</b> component is a highly customizable, interactive, and intuitive invisible component for docking and floating any Windows Forms control (or user control), which we call <b>docked controls</b>. The docked controls can be docked on any side of the client area of the Windows Form, or they can be floated in their own parent windows. The parent windows can dock to the screen as a standard Windows Form does or it can dock to the Windows Form that contains the UltraDockManager component and its docked controls - occupying the same space as the MDI child windows. UltraDockManager also supports the collapsing and opening of docked controls to automatically hide, a technique seen on many of Microsoft's applications.
	/// </summary>
	public partial class UltraDockManager : UltraComponentControlManagerBase, System.ComponentModel.ISupportInitialize, IUltraLicensedComponent, ISerializable, IDeserializationCallback, IImageListProvider
	{
		#region Delegates

		/// <summary>
		/// Method used by FindPaneWithCriteria to go through the manager's panes
		/// and use the criteria that the caller to this code defines in order to determine
		/// if the pane meets the caller's needs.
		/// </summary>
		private delegate bool DoesPaneMeetCriteria(DockablePaneBase pane, object criteria);

		/// <summary>
		/// Delegate for the finding of an element.
		/// </summary>
		internal delegate bool FindElementHandler(Control control, UIElement element, Point pt);

		#endregion

		#region Structures
		
		/// <summary>
		/// Pairs a pane with the action a context menu item performs on it. A default instance has
		/// a null pane and the action Hide.
		/// </summary>
		private struct MenuItemInfo
		{
			public MenuItemAction action;
			public DockablePaneBase pane;

			internal MenuItemInfo(DockablePaneBase pane, MenuItemAction action)
			{
				this.action = action;
				this.pane = pane;
			}
		}

		#endregion //Structures

		#region Enumerations

		private enum MenuItemAction
		{
			/// <summary>
			/// Hide is pinned to 0, so zeroed MenuItemInfo values carry Hide.
			/// </summary>
			Hide = 0,
			Float,
			AutoHide,
			Activate,
			MdiChild
		}

		#endregion

		#region Events
		#region AfterSplitterDrag

		/// <summary>
		/// Occurs after a splitter bar has been dragged.
		/// </summary>
		[ LocalizedDescription("LD_MenuItemInfo_E_AfterSplitterDrag") ]
		[ LocalizedCategory("LC_Layout") ]
		public event PanesEventHandler AfterSplitterDrag 
		{
			// Every event uses the shared Events list rather than a field, so an event with no
			// subscribers costs no storage.
			add { this.Events.AddHandler( EventAfterSplitterDrag, value ); }
			remove { this.Events.RemoveHandler( EventAfterSplitterDrag, value ); }
		}

		#endregion // AfterSplitterDrag

		#region BeforeDockChangeStart

		/// <summary>
		/// Occurs before a ControlPane is dragged.
		/// </summary>
		[LocalizedDescription("LD_MenuItemInfo_E_BeforeDockChangeStart")]
		[LocalizedCategory("LC_Layout")]
		public event CancelablePaneEventHandler	BeforeDockChangeStart
		{
			add {this.Events.AddHandler(EventBeforeDockChangeStart, value);}
			remove {this.Events.RemoveHandler(EventBeforeDockChangeStart, value);}
		}
		#endregion BeforeDockChangeStart

		#region BeforeDockChange

		/// <summary>
		/// Occurs before the state of a floating ControlPane changes.
		/// </summary>
		[LocalizedDescription("LD_MenuItemInfo_E_BeforeDockChange")]
		[LocalizedCategory("LC_Layout")]
		public event BeforeDockChangeEventHandler BeforeDockChange
		{
			add {this.Events.AddHandler(EventBeforeDockChange, value);}
			remove {this.Events.RemoveHandler(EventBeforeDockChange, value);}
		}
		#endregion BeforeDockChange

		#region BeforePaneButtonClick

		/// <summary>
		/// Occurs before a tool button is clicked on a pane caption.
		/// </summary>
		[LocalizedDescription("LD_MenuItemInfo_E_BeforePaneButtonClick")]
		[LocalizedCategory("LC_Action")]
		public event CancelablePaneButtonEventHandler BeforePaneButtonClick
		{
			add {this.Events.AddHandler(EventBeforePaneButtonClick, value);}
			remove {this.Events.RemoveHandler(EventBeforePaneButtonClick, value);}
		}
		#endregion BeforePaneButtonClick

		#region BeforeSplitterDrag

		/// <summary>
		/// Occurs before a splitter bar is dragged.
		/// </summary>
		[LocalizedDescription("LD_MenuItemInfo_E_BeforeSplitterDrag")]
		[LocalizedCategory("LC_Layout")]
		public event CancelablePanesEventHandler BeforeSplitterDrag
		{
			add {this.Events.AddHandler(EventBeforeSplitterDrag, value);}
			remove {this.Events.RemoveHandler(EventBeforeSplitterDrag, value);}
		}
		#endregion BeforeSplitterDrag

		#region DoubleClickSplitterBar

		/// <summary>
		/// Occurs when a splitter bar is double-clicked.
		/// </summary>
		[LocalizedDescription("LD_MenuItemInfo_E_DoubleClickSplitterBar")]
		[LocalizedCategory("LC_Action")]
		public event PanesEventHandler DoubleClickSplitterBar
		{
			add {this.Events.AddHandler(EventDoubleClickSplitterBar, value);}
			remove {this.Events.RemoveHandler(EventDoubleClickSplitterBar, value);}
		}
		#endregion DoubleClickSplitterBar

		#region InitializePane

		/// <summary>
		/// Occurs when a <see cref="DockablePaneBase"/> is displayed for the first time.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This is an event that you will need to handle to populate panes with content.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_MenuItemInfo_E_InitializePane")]
		[LocalizedCategory("LC_Behavior")]
		public event InitializePaneEventHandler InitializePane
		{
			add {this.Events.AddHandler(EventInitializePane, value);}
			remove {this.Events.RemoveHandler(EventInitializePane, value);}
		}
		#endregion InitializePane

		#region PaneActivate

		/// <summary>
		/// Occurs when a pane is activated.
		/// </summary>
		[LocalizedDescription("LD_MenuItemInfo_E_PaneActivate")]
		[LocalizedCategory("LC_Focus")]
		public event ControlPaneEventHandler PaneActivate
		{
			add {this.Events.AddHandler(EventPaneActivate, value);}
			remove {this.Events.RemoveHandler(EventPaneActivate, value);}
		}
		#endregion PaneActivate

		#region PaneDeactivate

		/// <summary>
		/// Occurs when a pane is deactivated.
		/// </summary>
		[LocalizedDescription("LD_MenuItemInfo_E_PaneDeactivate")]
		[LocalizedCategory("LC_Focus")]
		public event ControlPaneEventHandler PaneDeactivate
		{
			add {this.Events.AddHandler(EventPaneDeactivate, value);}
			remove {this.Events.RemoveHandler(EventPaneDeactivate, value);}
		}
		#endregion PaneDeactivate


		#region BeforeShowFlyout

		/// <summary>
		/// Occurs immediately prior to showing a flyout due to a mouse-hover 
		/// action on an unpinned tab.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This event is fired prior to showing an unpinned tab pane
		/// (the flyout) as a result of a mouse-hover action. Canceling 
		/// this event will prevent the pane from being shown as a flyout. 
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraDockManager_E_BeforeShowFlyout")]
		public event CancelableControlPaneEventHandler BeforeShowFlyout
		{
			add {this.Events.AddHandler(EventBeforeShowFlyout, value);}
			remove {this.Events.RemoveHandler(EventBeforeShowFlyout, value);}
		}

		#endregion //BeforeShowFlyout

		#region AfterHideFlyout

		/// <summary>
		/// Occurs when a flyout is going to be hidden again.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This event is fired as a flyout is going to be hidden. If the flyout
		/// is recreated by hovering over an unpinned tab again, this event will
		/// not be raised again until the flyout is hidden the next time.
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraDockManager_E_AfterHideFlyout")]
		public event ControlPaneEventHandler AfterHideFlyout
		{
			add {this.Events.AddHandler(EventAfterHideFlyout, value);}
			remove {this.Events.RemoveHandler(EventAfterHideFlyout, value);}
		}

		#endregion //AfterHideFlyout

		/// <summary>
		/// Dispatches a dock manager event by id. The args are cast with "as" to the type each case
		/// expects, so args of the wrong type arrive as null and the On* method throws
		/// ArgumentException. Callers must pass the args class that matches the id.
		/// </summary>
		internal void FireEvent( DockManagerEventIds id, EventArgs e )
		{
			if (!this.EventManager.CanFireEvent(id))
				return;

			// Values cast from an integer that are not members of DockManagerEventIds are dropped
			// here, before the in-progress count is touched.
			if( !Enum.IsDefined(typeof(DockManagerEventIds), id) )
			{
				return;
			}
        
        
			// The in-progress count goes up before the try and down in the finally, so it stays
			// balanced even when a handler throws.
			this.EventManager.IncrementInProgress( id );
			try
			{
				// An id that is defined but has no case here, such as MouseEnterElement, raises
				// nothing; only the count goes up and back down.
				switch ( id )
				{
					case DockManagerEventIds.AfterDockChange :
						this.OnAfterDockChange( e as PaneEventArgs);
						break;
					case DockManagerEventIds.AfterPaneButtonClick :
						this.OnAfterPaneButtonClick( e as PaneButtonEventArgs);
						break;
					case DockManagerEventIds.AfterSplitterDrag :
						this.OnAfterSplitterDrag( e as PanesEventArgs);
						break;
					case DockManagerEventIds.BeforeDockChange :
						this.OnBeforeDockChange( e as BeforeDockChangeEventArgs);
						break;
					case DockManagerEventIds.BeforeDockChangeStart :
						this.OnBeforeDockChangeStart( e as CancelablePaneEventArgs);
						break;
					case DockManagerEventIds.BeforePaneButtonClick :
						this.OnBeforePaneButtonClick( e as CancelablePaneButtonEventArgs);
						break;
					case DockManagerEventIds.BeforeSplitterDrag :
						this.OnBeforeSplitterDrag( e as CancelablePanesEventArgs);
						break;
					case DockManagerEventIds.DoubleClickSplitterBar :
						this.OnDoubleClickSplitterBar( e as PanesEventArgs);
						break;
					case DockManagerEventIds.InitializePane :
						this.OnInitializePane( e as InitializePaneEventArgs);
						break;
					case DockManagerEventIds.PaneActivate :
						this.OnPaneActivate( e as ControlPaneEventArgs);
						break;
					case DockManagerEventIds.PaneDeactivate :
						this.OnPaneDeactivate( e as ControlPaneEventArgs);
						break;
					case DockManagerEventIds.BeforeToggleDockState :
						this.OnBeforeToggleDockState(e as CancelablePaneEventArgs);
						break;
					case DockManagerEventIds.AfterToggleDockState:
						this.OnAfterToggleDockState(e as PaneEventArgs);
						break;
					case DockManagerEventIds.BeforeShowFlyout :
						this.OnBeforeShowFlyout(e as CancelableControlPaneEventArgs);
						break;
					case DockManagerEventIds.AfterHideFlyout :
						this.OnAfterHideFlyout(e as ControlPaneEventArgs);
						break;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				this.EventManager.DecrementInProgress( id );
			}
		}

		/// <summary>
		/// Called when the mouse enters an element.
		/// </summary>
		/// <param name="e">Contains specific information about the event.</param>
		protected override void OnMouseEnterElement(UIElementEventArgs e)
		{
			// Internal element tracking runs first and runs even when the event may not fire. The
			// null check below only guards the event path.
			this.InternalMouseEnterElement(e);

			if (!this.EventManager.CanFireEvent(DockManagerEventIds.MouseEnterElement))
				return;

			if (null == e)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			// The event is counted as in progress while the base class raises it. The finally
			// restores the count if a handler throws.
			this.EventManager.IncrementInProgress(DockManagerEventIds.MouseEnterElement);
			try
			{
				base.OnMouseEnterElement(e);
			}
			catch 
			{
                throw;
			}
			finally
			{
				this.EventManager.DecrementInProgress(DockManagerEventIds.MouseEnterElement);
			}
		}

		/// <summary>
		/// Called when the mouse leaves an element.
		/// </summary>
		/// <param name="e">Contains specific information about the event.</param>
		protected override void OnMouseLeaveElement(UIElementEventArgs e)
		{
			// As with mouse enter, internal tracking runs before the fire check and before the
			// null check.
			this.InternalMouseLeaveElement(e);

			if (!this.EventManager.CanFireEvent(DockManagerEventIds.MouseLeaveElement))
				return;

			if (null == e)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			// The event is counted as in progress while the base class raises it. The finally
			// restores the count if a handler throws.
			this.EventManager.IncrementInProgress(DockManagerEventIds.MouseLeaveElement);
			try
			{
				base.OnMouseLeaveElement(e);
			}
			catch 
			{
                throw;
			}
			finally
			{
				this.EventManager.DecrementInProgress(DockManagerEventIds.MouseLeaveElement);
			}
		}


		/// <summary>
		/// Invoked when a <see cref="ControlPane"/> or an group of panes is docked.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the specified pane is a floating pane, this event will occur when the pane becomes docked.
		/// If the specified pane is a docked pane, this event will occur when a floating group containing the specified pane is docked.
		/// </p>
		/// </remarks>
		/// <param name="e"><see cref="PaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnAfterDockChange(PaneEventArgs e)
		{
			// The On* methods all reject null args with ArgumentException. Null is also what
			// FireEvent passes when the args type does not match the id.
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			// Handlers are stored in the component's Events list under a static key. The add and
			// remove accessors use the same key, so the key is the only link between subscribing
			// and raising.
			PaneEventHandler onAfterDockChange = (PaneEventHandler) this.Events[EventAfterDockChange];
			if( onAfterDockChange != null ) onAfterDockChange( this, e );
		}

		/// <summary>
		/// Invoked after a pane tool button is clicked.
		/// </summary>
		/// <param name="e"><see cref="PaneButtonEventArgs"/> instance containing event data.</param>
		protected virtual void OnAfterPaneButtonClick(PaneButtonEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			PaneButtonEventHandler onAfterPaneButtonClick = (PaneButtonEventHandler) this.Events[EventAfterPaneButtonClick];
			if( onAfterPaneButtonClick != null ) onAfterPaneButtonClick( this, e );		
		}

		/// <summary>
		/// Occurs after a splitter bar has been dragged.
		/// </summary>
		/// <param name="e"><see cref="PanesEventArgs"/> instance containing event data.</param>
		protected virtual void OnAfterSplitterDrag(PanesEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			PanesEventHandler onAfterSplitterDrag = (PanesEventHandler) this.Events[EventAfterSplitterDrag];
			if( onAfterSplitterDrag != null ) onAfterSplitterDrag( this, e );
		}

		/// <summary>
		/// Invoked after a <see cref="ControlPane"/> or a group of panes is transitioned from 
		/// pinned to unpinned, or from unpinned to pinned.
		/// </summary>
		/// <param name="e"><see cref="PaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnAfterToggleDockState(PaneEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			PaneEventHandler onAfterToggleDockState = (PaneEventHandler) this.Events[EventAfterToggleDockState];
			if( onAfterToggleDockState != null ) onAfterToggleDockState( this, e );
		}

		/// <summary>
		/// Called before the state of a floating <see cref="ControlPane"/> changes.
		/// </summary>
		/// <param name="e"><see cref="CancelablePaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnBeforeDockChangeStart(CancelablePaneEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			CancelablePaneEventHandler onBeforeDockChangeStart = (CancelablePaneEventHandler) this.Events[EventBeforeDockChangeStart];
			if( onBeforeDockChangeStart != null ) onBeforeDockChangeStart( this, e );
		}

		/// <summary>
		/// Called before the state of a floating <see cref="ControlPane"/> changes.
		/// </summary>
		/// <param name="e"><see cref="BeforeDockChangeEventArgs"/> instance containing event data.</param>
		protected virtual void OnBeforeDockChange(BeforeDockChangeEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			BeforeDockChangeEventHandler onBeforeDockChange = (BeforeDockChangeEventHandler) this.Events[EventBeforeDockChange];
			if( onBeforeDockChange != null ) onBeforeDockChange( this, e );
		}

		/// <summary>
		/// Called before a tool button is clicked on a pane caption.
		/// </summary>
		/// <param name="e"><see cref="CancelablePaneButtonEventArgs"/> instance containing event data.</param>
		protected virtual void OnBeforePaneButtonClick(CancelablePaneButtonEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			CancelablePaneButtonEventHandler onBeforePaneButtonClick = (CancelablePaneButtonEventHandler) this.Events[EventBeforePaneButtonClick];
			if( onBeforePaneButtonClick != null ) onBeforePaneButtonClick( this, e );
		}

		/// <summary>
		/// Occurs before a splitter bar is dragged.
		/// </summary>
		/// <param name="e"><see cref="CancelablePanesEventArgs"/> instance containing event data.</param>
		protected virtual void OnBeforeSplitterDrag(CancelablePanesEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			CancelablePanesEventHandler onBeforeSplitterDrag = (CancelablePanesEventHandler) this.Events[EventBeforeSplitterDrag];
			if( onBeforeSplitterDrag != null ) onBeforeSplitterDrag( this, e );
		}

		/// <summary>
		/// Invoked before a <see cref="ControlPane"/> or a group of panes is transitioned from 
		/// pinned to unpinned, or from unpinned to pinned. 
		/// </summary>
		/// <param name="e"><see cref="CancelablePaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnBeforeToggleDockState(CancelablePaneEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			CancelablePaneEventHandler onBeforeToggleDockState = (CancelablePaneEventHandler) this.Events[EventBeforeToggleDockState];
			if( onBeforeToggleDockState != null ) onBeforeToggleDockState( this, e );
		}

		/// <summary>
		/// Called when a splitter bar is double-clicked.
		/// </summary>
		/// <param name="e"><see cref="PanesEventArgs"/> instance containing event data.</param>
		protected virtual void OnDoubleClickSplitterBar(PanesEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			PanesEventHandler onDoubleClickSplitterBar = (PanesEventHandler) this.Events[EventDoubleClickSplitterBar];
			if( onDoubleClickSplitterBar != null ) onDoubleClickSplitterBar( this, e );		
		}


		/// <summary>
		/// Called when a <see cref="ControlPane"/> is activated.
		/// </summary>
		/// <param name="e"><see cref="ControlPaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnPaneActivate(ControlPaneEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			ControlPaneEventHandler onPaneActivate = (ControlPaneEventHandler) this.Events[EventPaneActivate];
			if( onPaneActivate != null ) onPaneActivate( this, e );
		}

		/// <summary>
		/// Called when a <see cref="ControlPane"/> is deactivated.
		/// </summary>
		/// <param name="e"><see cref="ControlPaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnPaneDeactivate(ControlPaneEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			ControlPaneEventHandler onPaneDeactivate = (ControlPaneEventHandler) this.Events[EventPaneDeactivate];
			if( onPaneDeactivate != null ) onPaneDeactivate( this, e );
		}


		/// <summary>
		/// Invoked when a <b>ControlPane</b> is displayed for the first time. This method also raises the <see cref="UltraDockManager.InitializePane"/> event. This method must be called in an override of this method to ensure that the <b>InitializePane</b> event is raised. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This is an event that you will need to handle to populate panes with content.
		/// </p>
		/// </remarks>
		/// <param name="e"><see cref="InitializePaneEventArgs"/> which contains the triggering pane.</param>
		protected virtual void OnInitializePane(InitializePaneEventArgs e)
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			InitializePaneEventHandler onInitializePane = (InitializePaneEventHandler) this.Events[EventInitializePane];
			if( onInitializePane != null ) onInitializePane( this, e );

			// The pane is marked initialized only after all handlers have run. If a handler
			// throws, the pane is not marked. An override that skips the base call leaves it
			// unmarked too.
			e.Pane.Initialized();

		}

		/// <summary>
		/// Called before the unpinned tab pane is displayed. This method also raises
		/// the <see cref="UltraDockManager.BeforeShowFlyout"/> event.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This event is fired prior to showing an unpinned tab pane as a result 
		/// of a mouse-hover action. Canceling the event will prevent the pane 
		/// from being shown as a flyout. 
		/// </p>
		/// </remarks>
		/// <param name="e">A <see cref="CancelableControlPaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnBeforeShowFlyout(CancelableControlPaneEventArgs e )
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			// This event can be cancelled. Handlers set Cancel on the same args instance, and the
			// caller reads it after this returns.
			CancelableControlPaneEventHandler onBeforeShowFlyout = 
				(CancelableControlPaneEventHandler) this.Events[EventBeforeShowFlyout];

			if( onBeforeShowFlyout != null ) 
				onBeforeShowFlyout( this, e );
		}

		/// <summary>
		/// Called when an unpinned tab pane flyout is hidden. This method also raises
		/// the <see cref="UltraDockManager.AfterHideFlyout"/> event.
		/// </summary>
		/// <param name="e">A <see cref="ControlPaneEventArgs"/> instance containing event data.</param>
		protected virtual void OnAfterHideFlyout(ControlPaneEventArgs e )
		{
			if ( null == e )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));

			ControlPaneEventHandler onAfterHideFlyout = 
				(ControlPaneEventHandler) this.Events[EventAfterHideFlyout];

			if( onAfterHideFlyout != null ) 
				onAfterHideFlyout( this, e );
		}



		#endregion //Events

		#region Properties

		/// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ DesignOnly(true) ]
		[ LocalizedDescription("LD_MenuItemInfo_P_About") ]
		[ LocalizedCategory("LC_Design") ]
		[ ParenthesizePropertyName(true) ]
		[ Editor(typeof(AboutDialogEditor), typeof(UITypeEditor)) ]
		[ MergableProperty(false) ]
		public object About
		{
			// This property never holds a value. It exists only so the property grid can open the
			// About editor.
			get { return null; }
		}

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		ImageList IImageListProvider.ImageList
		{
			get { return this.imageList; }
		}

		internal bool IsInitializingCollections
		{
			get { return this.initializingCollections; }
		}

		#endregion //Properties

		#region Methods

		#region ISupportInitialize Members

		void ISupportInitialize.BeginInit()
		{
			// This branch runs only in the designer while the host is not loading. It empties both
			// collections and, for an inherited component, reloads the settings saved in the
			// stream.
			if (this.DesignMode == true)
			{
				IDesignerHost host = this.DesignerHost;
				bool derivedComponent = IsInheritedDesignComponent(this);

				if(null != host && !host.Loading)
				{
					// The flag is raised only while the collections are cleared, so collection
					// code can tell this reset apart from user removals through
					// IsInitializingCollections.
					this.initializingCollections = true;
					DockAreas.Clear();
					ControlPanes.Clear();
					this.initializingCollections = false;

					if (derivedComponent)
					{
						// Raised while saved settings are reapplied. The finally lowers it even if
						// loading throws.
						loadingBaseClassSettings = true;
						try
						{
							this.LoadManagerSettings();
						}	
						finally
						{
							loadingBaseClassSettings = false;
						}	
					}
				}
			}
				
			// These flags are set in every mode, not just the designer, before OnBeginInit runs.
			this.initializing = true;
			this.initializingComponent = true;
			this.OnBeginInit();
		}

		private void SaveManagerSettings()
		{
			// Any earlier snapshot is closed first, so at most one stream is held at a time.
			DeleteSavedManagerSettings();

			// The snapshot lives in memory only and is held until replaced or deleted.
			this.msDockManager = new MemoryStream();
			this.SaveAsBinary(this.msDockManager);
		}

		private void LoadManagerSettings()
		{
			// With no snapshot taken, nothing is loaded and the current layout stays as is.
			if (this.msDockManager == null)
				return;

			// The stream is left at its end after saving, so it is rewound before reading. Without
			// this, loading would read from the end.
			this.msDockManager.Position = 0;
			this.LoadFromBinary(this.msDockManager);
		}
		private void DeleteSavedManagerSettings()
		{
			if (this.msDockManager == null)
				return;

			this.msDockManager.Close();
			this.msDockManager = null;
		}

		void CheckDragDropAllowed()
		{
			// A check already queued and not yet run makes this call a no-op, so repeated calls do
			// not queue duplicates.
			if (this.checkDragDropInvoke != null && !this.checkDragDropInvoke.IsCompleted)
				return;

			if(this.HostControl == null)
				return;

			// BeginInvoke needs a window handle. Until one exists, the check is deferred to the
			// HandleCreated event.
			if (this.HostControl.IsHandleCreated == false)
			{
				this.HostControl.HandleCreated += new EventHandler(HostControlHandleCreated);
				return;
			}

			// The check runs later through the message loop, not inside this call.
			this.checkDragDropInvoke = this.HostControl.BeginInvoke(new MethodInvoker(CheckDragDropCallBack));
		}

		private void HostControlHandleCreated(object sender, System.EventArgs e)
		{
			Control control = (sender as Control);
			// Unsubscribing means the handler runs once per subscription, not on every later
			// handle creation.
			if (control != null)
				control.HandleCreated -= new EventHandler(HostControlHandleCreated);
			// This uses HostControl rather than the sender to queue the deferred check.
			this.checkDragDropInvoke = this.HostControl.BeginInvoke(new MethodInvoker(CheckDragDropCallBack));
		}

		private void CheckDragDropCallBack()
		{
			// The callback runs later, so design mode and disposal are checked again here. When
			// AllowDrop is requested but cannot be set, an error box is shown and AllowDrop is not
			// applied.
			if (!this.DesignMode && !this.IsDisposing && this.AllowDrop && !this.CanSetAllowDrop)
			{
				string title = Shared.SR.GetString("AllowDropErrorMessageTitle");
				string msg = Shared.SR.GetString("AllowDropErrorMessage");

				MessageBox.Show(this.HostControl, msg, 
					title, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
					
				return;
			}

			// Drop support is applied only outside the designer and only when the component is not
			// being disposed.
			if (!this.DesignMode && !this.IsDisposing)
			{
				this.InitializeAllowDrop(this.AllowDrop);
			}
		}

		void System.ComponentModel.ISupportInitialize.EndInit()
		{
			if (this.DesignMode == false)
			{
				// Outside the designer, InitializeComponent runs and its result is snapshotted to
				// memory. Any failure while saving is swallowed, so initialization still
				// completes. In that case no snapshot may exist, and LoadManagerSettings then does
				// nothing.
				this.InitializeComponent();

				// save the state of the toplevel layout
				//
				try
				{
					this.SaveManagerSettings();
				}
				catch
				{
				}


				// Queued after the snapshot, so the drop check runs once the host's handle exists.
				this.CheckDragDropAllowed();
			}

			// OnEndInit runs in every mode, whether or not the runtime steps above ran.
			this.OnEndInit();
		}
		#endregion // ISupportInitialize Members

		#region ISerializable Members

		/// <summary>
		/// Returns serialization information for UltraDockManager.
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">StreamingContext</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Only the simple assembly name is recorded, with no version, so a saved layout is not
			// tied to one build of the assembly.
			info.AssemblyName = "Infragistics.Win.UltraWinDock";

			// Each property is written only when it differs from its default, so a property left
			// at its default leaves no entry in the stream. Changing a default in this method
			// changes which values get written.
			if ( ShouldSerializeAppearances( ) )
				Utils.SerializeProperty( info, "Appearances", this.appearances );

			if ( autoHideDelay != UltraDockManager.AutoHideDelayDefault )
				Utils.SerializeProperty( info, "AutoHideDelay", this.autoHideDelay );

			if ( borderStyleSplitterBars != UIElementBorderStyle.Default )
				Utils.SerializeProperty( info, "BorderStyleSplitterBars", this.borderStyleSplitterBars );

			if ( borderStyleUnpinnedTabArea != UIElementBorderStyle.Default )
				Utils.SerializeProperty( info, "BorderStyleUnpinnedTabArea", this.borderStyleUnpinnedTabArea );

			if ( ShouldSerializeControlPanes( ) )
				Utils.SerializeProperty( info, "ControlPanes", this.controlPanes );

			if ( this.ShouldSerializeDefaultGroupSettings() )
				Utils.SerializeProperty( info, "DefaultGroupSettings", this.defaultGroupSettings );

			if ( this.ShouldSerializeDefaultPaneSettings() )
				Utils.SerializeProperty( info, "DefaultPaneSettings", this.defaultPaneSettings );

			if ( dragWindowStyle != DragWindowStyleDefault )
				Utils.SerializeProperty( info, "DragWindowStyle", this.dragWindowStyle );

			if ( this.ShouldSerializeCursor( ) )
				Utils.SerializeProperty( info, "Cursor", this.Cursor );

			if ( this.ShouldSerializeDockAreas( ) )
				Utils.SerializeProperty( info, "DockAreas", this.dockAreas );

			if ( this.ShouldSerializeImageSizeCaption( ) )
				Utils.SerializeProperty( info, "ImageSizeCaption", this.imageSizeCaption );

			if ( this.ShouldSerializeImageSizeTab( ) )
				Utils.SerializeProperty( info, "ImageSizeTab", this.imageSizeTab );

			// The default here is OnlyWhenNeeded, so any other scaling choice is written.
			if ( scaleImages != ScaleImage.OnlyWhenNeeded )
				Utils.SerializeProperty( info, "ScaleImages", this.scaleImages );

			// Most flags default to true and are written only when false. ShowMaximizeButton,
			// ShowMinimizeButton and FlatMode default to false and are written only when true.
			if ( !this.showCloseButton )
				Utils.SerializeProperty( info, "ShowCloseButton", this.showCloseButton );

			if ( !this.showFloatingWindows )
				Utils.SerializeProperty( info, "ShowFloatingWindows", this.showFloatingWindows );

			if ( this.showMaximizeButton )
				Utils.SerializeProperty( info, "ShowMaximizeButton", this.showMaximizeButton );

			if ( this.showMinimizeButton )
				Utils.SerializeProperty( info, "ShowMinimizeButton", this.showMinimizeButton );

			if ( !this.showPinButton )
				Utils.SerializeProperty( info, "ShowPinButton", this.showPinButton );

			if ( !this.showToolTips )
				Utils.SerializeProperty( info, "ShowToolTips", this.showToolTips );

			if ( ShouldSerializeSplitterBarAppearance( ) )
				Utils.SerializeProperty( info, "SplitterBarAppearance", this.splitterBarAppearanceHolder );


			if ( ShouldSerializeUnpinnedTabAreaAppearance( ) )
				Utils.SerializeProperty( info, "UnpinnedTabAreaAppearance", this.unpinnedTabAreaAppearanceHolder );



			
			if ( this.splitterBarWidth != SplitterBarWidthDefault )
				Utils.SerializeProperty( info, "SplitterBarWidth", this.splitterBarWidth );

			if ( !this.useDefaultContextMenus )
				Utils.SerializeProperty( info, "UseDefaultContextMenus", this.useDefaultContextMenus );

			if ( this.showUnpinnedTabAreas != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "ShowUnpinnedTabAreas", this.showUnpinnedTabAreas );

			if ( this.captionButtonStyle != UIElementButtonStyle.Default )
				Utils.SerializeProperty( info, "CaptionButtonStyle", this.captionButtonStyle );

			if ( !this.hotTracking )
				Utils.SerializeProperty( info, "HotTracking", this.hotTracking );

			if ( this.dragWindowColor != UltraDockManager.DragWindowColorDefault )
				Utils.SerializeProperty( info, "DragWindowColor", this.dragWindowColor );

			if ( this.dragWindowOpacity != DragWindowOpacityDefault )
				Utils.SerializeProperty( info, "DragWindowOpacity", this.dragWindowOpacity );

			// Far is the default caption button alignment, so only Near is written.
			if ( this.captionButtonAlignment != CaptionButtonAlignmentDefault )
				Utils.SerializeProperty( info, "CaptionButtonAlignment", this.captionButtonAlignment );

			if ( !this.showDisabledButtons )
				Utils.SerializeProperty( info, "ShowDisabledButtons", this.showDisabledButtons );

			if ( !this.AnimationEnabled )
				Utils.SerializeProperty( info, "AnimationEnabled", this.animationEnabled );
			if ( this.AnimationSpeed != AnimationSpeed.StandardSpeed )
				Utils.SerializeProperty( info, "AnimationSpeed", this.AnimationSpeed );

			if ( this.WindowStyle != WindowStyleDefault )
				Utils.SerializeProperty( info, "WindowStyle", this.WindowStyle );
			if ( this.CaptionStyle != CaptionStyle.Default )
				Utils.SerializeProperty( info, "CaptionStyle", this.CaptionStyle );

			if ( this.ShouldSerializeImageTransparentColor( ) )
				Utils.SerializeProperty( info, "ImageTransparentColor", this.ImageTransparentColor );

			if( !this.AllowDrop )
				Utils.SerializeProperty( info, "AllowDrop", this.AllowDrop );

			if ( this.AlphaBlendMode != AlphaBlendMode.Optimized )
				Utils.SerializeProperty( info, "AlphaBlendMode", this.AlphaBlendMode );
			if( !this.SupportThemes )
				Utils.SerializeProperty( info, "SupportThemes", this.SupportThemes );
			if( this.FlatMode )
				Utils.SerializeProperty( info, "FlatMode", this.FlatMode );

			if (!this.CompressUnpinnedTabs)
			    Utils.SerializeProperty(info, "CompressUnpinnedTabs", this.CompressUnpinnedTabs);
			if (this.UnpinnedTabStyle != Infragistics.Win.UltraWinTabs.TabStyle.Default)
                Utils.SerializeProperty(info, "UnpinnedTabStyle", this.UnpinnedTabStyle);

			if (this.UnpinnedTabHoverAction != UnpinnedTabHoverAction.Default)
				Utils.SerializeProperty( info, "UnpinnedTabHoverAction", this.UnpinnedTabHoverAction );

            if (this.LayoutStyle != LayoutStyleDefault)
                Utils.SerializeProperty(info, "LayoutStyle", this.LayoutStyle);
		}

		#endregion // ISerializable Members

		#region IDeserializationCallback Members

		/// <summary>
		/// Implements the IDeserializationCallback.OnDeserialization event
		/// </summary>
		/// <param name="sender">Event sender</param>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			DockAreaPane dockPane;
			// Runs after the whole object graph has been deserialized. Each dock area completes
			// its own setup first, and it receives null as the sender.
			DockAreaPaneEnumerator dockEnum = this.DockAreas.GetEnumerator();
			
			while (dockEnum.MoveNext())
			{
				dockPane = dockEnum.Current;
				dockPane.DeserializationCallback(null);
			}

			// The control pane collection is built only after every dock area has finished its
			// callback.
			this.InitializeControlPanesCollection( );
		}

		#endregion // IDeserializationCallback Members
		#endregion //Methods
	}

}
