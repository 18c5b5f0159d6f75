using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Component that allows singleton and tabbed dockable panes to be managed from a single control in a windowing application.
	/// Also supports automatically generated dock areas, auto-hide with tabs, and MDI parent support.
	/// </summary>
	public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize , ISerializable, IDeserializationCallback , Infragistics.Win.IImageListProvider
	{
		#region Methods (Private)
		/// <summary>
		/// Depth-first hit test: the child under the screen point is searched first, and only if
		/// nothing there accepts are this control's own elements offered. True as soon as the
		/// handler accepts one.
		/// </summary>
		private bool InvokeProcessElement(System.Drawing.Point pt, FindElementHandler handler, Control control)
		{
			if (control == null || control.Visible == false || control.IsDisposed)
				return false;

			// convert the point to the control's client coordinates
			Point ptClient = control.PointToClient(pt);								

			// first see if it is in any children of this control
			Control childControl = control.GetChildAtPoint( ptClient );

			// A dock control owned by another manager ends the search here with false, so neither
			// it nor this control's elements reach the handler.
			if ( childControl is DockControlBase && ((DockControlBase)childControl).Owner != this )
				return false;

			// When no child is at the point, the null check at the top rejects it and the search
			// falls through to this control.
			if (this.InvokeProcessElement(pt, handler, childControl) == true)
				return true;

			IUltraControlElement uce = control as IUltraControlElement;

			if ( uce == null )
				return false;

			UIElement mainUIElement = uce.MainUIElement;

			if (mainUIElement == null)
				return false;

			// see if it is over a container control's region
			UIElement element = mainUIElement.ElementFromPoint(ptClient);

			return this.InvokeHandler(element, handler, control, pt);
		}
		
		/// <summary>
		/// Walks from the hit element up through its ancestors until the handler accepts one; false
		/// once past the root.
		/// </summary>
		private bool InvokeHandler(
			UIElement element,
			FindElementHandler handler,
			Control control,
			System.Drawing.Point pt)
		{
			if ( null == element )
				return false;

			if ( handler( control, element, pt ) == true )
				return true;

			return this.InvokeHandler(element.Parent, handler, control, pt);
		}

		/// <summary>
		/// Accepts the element only for a dock control, a floating window container or no control
		/// at all, and records it in elementFromPoint for the caller.
		/// </summary>
		private bool DefaultFindElement( 
			System.Windows.Forms.Control control,
			UIElement element,
			System.Drawing.Point pt )
		{
			DockControlBase dockControl = control as DockControlBase;

			if ( control != null && !( control is FloatingWindowContainer ) && dockControl == null )
				return false;

			this.elementFromPoint = element;
			return true;
		}
		#endregion // Methods (Private)

		public void FlyIn()
		{
			this.FlyIn(this.AnimationEnabled);
		}

		/// <summary>
		/// slide is passed through as given; unlike HideFlyoutPane it is not combined with
		/// AnimationEnabled.
		/// </summary>
		public void FlyIn(bool slide)
		{
			if (this.AutoHideControl != null)
			{
				this.AutoHideControl.HideFlyoutPane(slide, true);
			}
		}

		/// <summary>
		/// Causes one or more controls to be automatically wrapped in dockable controls and generate a dock area for them.
		/// </summary>
		/// <param name="controls">Specifies the controls to be dockable controls and be placed in a dock area.</param>
		/// <param name="location">Specifies which side of the HostControl to dock the resulting dock area (must be Left, Right, Top or Bottom).</param>
		/// <param name="paneStyle">Specifies whether the resulting dock area is horizontal, vertical or tabbed (left, right, top or bottom tabs).</param>
		/// <returns>The DockAreaPane that wraps the control(s).</returns>
		/// <exception cref="System.InvalidOperationException">This method is called and the HostControl hasn't been assigned yet.</exception>
		/// <exception cref="System.NotSupportedException">One of the controls that is being attempted to dock, is already docked.</exception>
		public DockAreaPane DockControls( Control[] controls, DockedLocation location, ChildPaneStyle paneStyle )
		{
			// Null or empty input returns null before HostControl is checked, so neither case
			// throws.
			if (controls == null || controls.Length == 0)
				return null;

			if ( this.HostControl == null )
				throw new InvalidOperationException( "Controls cannot be docked if the 'HostControl' has not been assigned." );

			if ( !Enum.IsDefined( typeof( ChildPaneStyle ), paneStyle ) )
				throw new InvalidEnumArgumentException( "paneStyle", (int)paneStyle, typeof( ChildPaneStyle ) );
			if ( !Enum.IsDefined( typeof( DockedLocation ), location ) )
				throw new InvalidEnumArgumentException( "location", (int)location, typeof( DockedLocation ) );

			// All controls are validated in a first pass, so an already docked control throws
			// before any pane or dock area is created. Null entries are skipped and not counted.
			int controlCount = 0;

			foreach ( Control c in controls )
			{
				if ( c == null )
					continue;

				if (this.ControlPanes.Contains(c))
					throw new NotSupportedException("The 'CreateDockArea' method is only used with controls that are not already docked.");

				controlCount++;
				
			}
			// An array holding only nulls also yields null.
			if ( controlCount == 0 )
				return null;

			int index = 0;
			// Sized to the non-null count; the second loop skips nulls the same way, so index
			// stays within it.
			DockableControlPane[] panes = new DockableControlPane[ controlCount ];
			foreach ( Control c in controls )
			{
				if ( c == null )
					continue;
				panes[index] = new DockableControlPane( null, c.Name, c );
				index++;
			}
			DockAreaPane retVal = new DockAreaPane( location );
			retVal.ChildPaneStyle = paneStyle;
			retVal.Panes.AddRange( panes );
			this.DockAreas.Add( retVal );

			return retVal;
		}
		#region pane creation
		internal DockablePaneBase PaneFromId( System.Guid id )
		{
			return this.FindPaneWithCriteria( id.ToString(), new DoesPaneMeetCriteria( this.DoesPaneIdMatch ) );
		}

		/// <summary>
		/// Ignored during initialization and while the pane's IsBeingRepositioned flag is set.
		/// </summary>
		internal void PaneAdded( DockablePaneBase pane )
		{
			if ( this.IsInitializing )
				return;
			if ( pane.IsBeingRepositioned )
				return;

			this.UpdatePanesCollection();

			// BeginUpdate and EndUpdate are paired here only when no update is already running, so
			// an outer batch is not ended early.
			bool wasUpdating = this.IsUpdating;

			if ( !wasUpdating )
				this.BeginUpdate();

			// HostControl must be assigned here; layout stays suspended while the pane's control
			// is set up.
			this.HostControl.SuspendLayout();

			this.SetupPaneControl( pane );

			this.HostControl.ResumeLayout();

			if ( !wasUpdating )
				this.EndUpdate();
		}

		internal void PaneRemoved( DockablePaneBase pane )
		{
			if ( this.IsInitializing )
				return;

			if ( pane.IsBeingRepositioned )
				return;

			this.UpdatePanesCollection();

			this.InternalPaneRemoved( pane );

			// defer resetting the 'ControlPaneManager' if the pane was a child of a ControlPanesCollection
			if ( !(pane is DockableControlPane && this.ControlPanes.Contains( pane )  ) )
			{
				// Reached unless the pane is a control pane still in ControlPanes; its manager
				// link is cleared and the remaining control panes are pointed back at this
				// manager.
				pane.InitControl( null );
				this.ResetControlPaneManager();
			}
		}

		private void ResetControlPaneManager()
		{
			// now that we just removed a control pane make sure any
			// remaining control panes are pointing to this manager
			foreach ( DockableControlPane pane in this.ControlPanes )
			{
				pane.InitControl( this );
			}
		}

		private void RemoveDockAreaContainer( DockAreaPane dockArea )
		{
			WindowDockingArea container = dockArea.Container;

			if ( container != null )
			{
				// The floating parent is read first so it can still be removed and disposed once
				// the container is destroyed.
				FloatingWindowContainer floatParent = container.Parent as FloatingWindowContainer;

				// Both sides of the dock area and container link are cleared before the container
				// is destroyed.
				container.DockAreaPane = null;
				dockArea.Container = null;

				this.RemoveContextMenu(container);

				// remove the container from the collection
				this.WindowDockingAreas.Remove( container );

				// destroy it
				this.DestroyControl( container );

				// if the parent was a float, remove it and destroy it too
				if ( floatParent != null )
				{
					this.FloatingWindows.Remove( floatParent );
					floatParent.Dispose();
				}
			}
		}

		private void InternalPaneRemoved(DockablePaneBase pane)
		{
			if (pane is DockableGroupPane)
			{
				DockableGroupPane group = (DockableGroupPane)pane;

				foreach (DockablePaneBase child in group.Panes)
				{
					// parents have to be cleared here to prevent child
					// panes from re-initializing themselves if they are
					// removed and then reinserted in another place
					if (pane.DockedState == DockedState.Floating)
						child.SetParentFloating(null);
					else
						child.SetParentDocked(null);

					this.InternalPaneRemoved(child);
				}

				// avoid recursion
				bool wasBeingRepositioned = group.IsBeingRepositioned;
				group.IsBeingRepositioned = true;
				group.Panes.Clear();
				// The previous value is restored rather than false, so a caller that had already
				// set the flag keeps it.
				group.IsBeingRepositioned = wasBeingRepositioned;

				if (pane is DockAreaPane)
				{
					this.RemoveDockAreaContainer((DockAreaPane)pane);

					// check to see if a fill pane is required
					this.VerifyFillPane(false);
				}
			}
			else if ( pane is DockableControlPane )
			{
				DockableControlPane cPane = (DockableControlPane)pane;

				if ( cPane.Container != null )
				{
					// We'll pass the autohidecontrol as the new parent so the 
					// container will stay around but just avoid the layout
					this.ReparentControl(cPane.Container, this.AutoHideControl);
				}
			}
		}

		internal void ControlPaneRemoved( DockableControlPane pane )
		{
			// don't remove controls while the layout is being reset
			if ( this.IsInitializing )
				return;

			// if its un pinned pin it
			if ( pane.IsUnpinned )
				pane.Pin();

			// not sure if this'll happen but just in case..
			if ( pane.Parent != null )
				pane.Parent.Panes.Remove( pane );

			// remove the pane container
			this.RemoveControlPaneContainer( pane );

			// reset the pane's parents
			pane.SetParentDocked( null );
			// Both remembered parents are cleared so the pane can't later be toggled back to its
			// old docked or floating group.
			pane.SetParentFloating( null );

			// un-associate it from this manager
			pane.InitControl( null );
		}

		/// <summary>
		/// No-op when the pane has no container; the container is unlinked from the pane before it
		/// is destroyed.
		/// </summary>
		private void RemoveControlPaneContainer( DockableControlPane pane )
		{
			DockableWindow window = pane.Container;
			if (window != null)
			{
				this.RemoveContextMenu(window);
				this.DockableWindows.Remove( window );
				pane.Container = null;
				this.DestroyControl( window );
			}
		}
		#endregion //pane creation

		#region overridden methods of DockableGroupPane
		#region FormAreaPane
		

		/// <summary>
		/// Shows the specified pane (using animation, if enabled).
		/// </summary>
		/// <param name="pane">The pane to show.</param>
		/// <param name="forceFocus">True to give it focus when showing it.</param>
		/// <param name="honorActiveState">Value indicating whether the active state 
		/// of the pane should be respected.</param>
		internal void ShowFlyoutPane(DockableControlPane pane, bool forceFocus, bool slide, DefaultableBoolean honorActiveState)
		{
			if (pane == null)
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_17"));

			// get the tab area that the pane is associated with
			UnpinnedTabArea tabArea = this.GetUnpinnedAreaForPane(pane);

			// show the unpinned pane
			this.AutoHideControl.ShowFlyoutPane(pane, tabArea, slide && this.AnimationEnabled, honorActiveState);

			// activate the pane, if specified
			if (forceFocus && this.IsFlyoutPane(pane))
				pane.Activate();
		}

		/// <summary>
		/// Shows the specified pane (using animation, if enabled).
		/// </summary>
		/// <param name="pane">The pane to show.</param>
		/// <param name="forceFocus">True to give it focus when showing it.</param>
		internal void ShowFlyoutPane(DockableControlPane pane, bool forceFocus, bool slide)
		{
			// Focusing forces the active state to be honored; otherwise the default applies.
			DefaultableBoolean honorActiveState = 
				forceFocus ? DefaultableBoolean.True : DefaultableBoolean.Default;

			this.ShowFlyoutPane(pane, forceFocus, slide, honorActiveState);
		}

		
		/// <summary>
		/// Returns true if the specified pane is currently visible in the flyout area.
		/// </summary>
		internal bool IsFlyoutPane(DockableControlPane pane)
		{
			if (this.AutoHideControl == null)
				return false;

			return this.AutoHideControl.IsPaneDisplayed(pane);
		}

		/// <summary>
		/// Hides the free floating flyout pane being shown
		/// </summary>
		/// <param name="slide">If true, the pane slides out, else no animation</param>
		internal void HideFlyoutPane(bool slide)
		{
			// Slides only when both slide and AnimationEnabled are true.
			if (this.AutoHideControl != null)
				this.AutoHideControl.HideFlyoutPane(slide && this.AnimationEnabled);
		}


		/// <summary>
		/// Restores the tab pane to its original, docked location.
		/// </summary>
		/// <param name="pane">The pane contained by the unpinned tab pane.</param>
		internal void PinPane( DockableControlPane pane )
		{
			// check this again here in case the unpin was called
			// in response to an event
			//
			if ( !pane.IsUnpinned )
				return;

			// isPinning is reset in finally even if a step throws. The pane must still have a
			// parent, whose ContainingControl receives the container, and the flyout is hidden
			// without animation before the container leaves the auto-hide control.
			isPinning = true;

			try
			{
				// first, hide the pane if its visible in the auto-hide
				// control
				//
				this.HideFlyoutPane(false);

				// reparent the control
				ReparentControl(pane.Container, pane.Parent.ContainingControl);

				// make sure the container is visible since we could get
				// in a case where we have nothing in an autohide container
				if ( pane.Container != null )
				{
					pane.Container.Dock = DockStyle.None;
					pane.Container.Visible = pane.IsVisible;
				}

				// get the unpinned area that the pane is docked within
				UnpinnedTabArea tabArea = GetUnpinnedAreaForPane(pane);

				// remove the pane from the unpinned area
				tabArea.RemoveUnpinnedPane(pane);
			}
			finally
			{
				isPinning = false;
			}
		}

		/// <summary>
		/// Hides the pane and displays and unpinned tabbed pane for the pane.
		/// </summary>
		/// <param name="pane">The pane to unpin.</param>
		internal void UnpinPane( DockableControlPane pane )
		{
			// A pane that is already unpinned returns at once; a floating pane cannot be unpinned
			// and throws.
			if ( pane.IsUnpinned )
				return;

			if ( pane.DockedState == DockedState.Floating )
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_45"));

			isUnpinning = true;

			try
			{
				UnpinnedTabArea tabArea = this.GetUnpinnedAreaForPane( pane );
				// The pane is registered with its tab area before its container is hidden and
				// moved into the auto-hide control.
				tabArea.AddUnpinnedPane( pane );

				bool wasActive = pane.IsActive;

				// hide the pane
				//
				pane.Container.Visible = false;

				// reparent it to the flyout control
				this.ReparentControl(pane.Container, this.AutoHideControl);

				// Shown without focus or animation, so the active state resolves to Default.
				ShowFlyoutPane(pane, false, false);
			}
			finally
			{
                isUnpinning = false;
			}
		}

		/// <summary>
		/// Returns the PaneUIElement for the specified pane.
		/// </summary>
		/// <param name="pane">The docked pane.</param>
		/// <returns>The corresponding PaneUIElement for the specified pane.  Returns null
		/// if not found.</returns>
		internal PaneUIElement GetPaneUIElement( DockablePaneBase pane, bool ignoreControlPaneContainer )
		{
			if ( pane == null )
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_46"));
			
			PaneUIElement paneUIElement = null;

			// A control pane is looked up in its own containing control unless
			// ignoreControlPaneContainer is set; other panes use their dock area's control. Null
			// when neither control nor main element exists.
			IUltraControlElement controlUIElement = null;

			// see if its a control pane
			if ( pane is DockableControlPane && !ignoreControlPaneContainer )
			{
				DockableControlPane controlPane = (DockableControlPane)pane;
				controlUIElement = controlPane.ContainingControl;
			}
			else
			{				
				DockAreaPane dockArea = pane.DockAreaPane;

				if ( dockArea != null )
					controlUIElement = dockArea.ContainingControl;				
			}

			if ( controlUIElement != null )
			{		
				// get the main UI element
				ControlUIElementBase mainUIElement = controlUIElement.MainUIElement;

				if ( mainUIElement != null )
				{
					// The cast holds because the search returns only null or an element of type
					// PaneUIElement or a subclass whose context is the pane.
					paneUIElement = (PaneUIElement)this.CustomGetDescendant(mainUIElement, typeof(PaneUIElement), pane);
				}
			}

			return paneUIElement;		
		}

		/// <summary>
		/// Pre-order depth-first search where the first match wins; an element of the right type
		/// but another context still has its children searched.
		/// </summary>
		private UIElement CustomGetDescendant(UIElement element, Type type, object context)
		{
			Type elementType = element.GetType();

			// ensure the base common type is returned, and only if context matches
			if ( type == elementType || elementType.IsSubclassOf(type) )
			{				
				if ( element.HasContext(context, false) )
					return element;
			}

			int count = element.ChildElements.Count;

			for (int i = 0; i < count; i++)
			{
				UIElement childElement = this.CustomGetDescendant(element.ChildElements[i], type, context);

				if (null != childElement)
				{					
					return childElement;
				}
			}
			
			return null;
		}


		/// <summary>
		/// Resolves the needed contribution from the SplitterBarAppearance
		/// </summary>
		/// <param name="appearance">The appearance to update</param>
		/// <param name="requestedProps">The properties req uested</param>
		internal void ResolveSplitterBarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// User appearance is merged first; defaults fill only properties that were requested
			// and are still unset, and each one filled is removed from requestedProps so later
			// resolvers leave it alone.
			if (this.HasSplitterBarAppearance)
				this.SplitterBarAppearance.MergeData(ref appearance, ref requestedProps);

			// Set the background color
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
				(requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// Set the 3d border base color
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) &&
				(requestedProps & AppearancePropFlags.BorderColor3DBase) != 0)
			{
				// Must follow the back color step, since the 3D border base takes the resolved
				// back color.
				appearance.BorderColor3DBase = appearance.BackColor;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}
		}



		/// <summary>
		/// Resolves the needed contribution from the UnpinnedTabAreaAppearance
		/// </summary>
		/// <param name="appearance">The appearance to update</param>
		/// <param name="requestedProps">The properties req uested</param>
		internal void ResolveUnpinnedTabAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.HasUnpinnedTabAreaAppearance)
				this.UnpinnedTabAreaAppearance.MergeData(ref appearance, ref requestedProps);

			// Set the background color
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
				(requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				Color backColor = SystemColors.Control;
				// Lightens the system control color by scaling its HLS lightness by 271/255, about
				// 6 percent, capped at 1.0; a lightness of 0.80 becomes about 0.85, while 0.95
				// would give 1.01 and is clamped to 1.0. Hue and saturation are kept.
				float newL = (float)Math.Min(backColor.GetBrightness() * 271.0f / 0xff, 1.0);
				appearance.BackColor = Infragistics.Shared.XPItemColor.ColorFromHLS( backColor.GetHue(), newL, backColor.GetSaturation() );

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// Set the 3d border base color
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) &&
				(requestedProps & AppearancePropFlags.BorderColor3DBase) != 0)
			{
				// Must follow the back color step, since the 3D border base takes the resolved
				// back color.
				appearance.BorderColor3DBase = appearance.BackColor;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}
		}
		#endregion //FormAreaPane

		#region DockablePaneBase

		#region GetPaneButtonImage
		internal Image GetPaneButtonImage( PaneButton button, DockablePaneBase pane )
		{
			// get the associated PaneButtonImage
			PaneButtonImage buttonImageType;
			string resName;
			
			switch ( button )
			{
				case PaneButton.Close:
				default:
				{
					if ( this.IsVCStyleCaption )
					{
						buttonImageType = PaneButtonImage.VCClose;
						resName = "CloseButtonVC.ico";
					}
					else
					{
						buttonImageType = PaneButtonImage.Close;

						if ( isXP && 
							XPThemes.ThemesSupported &&
							XPThemes.AppControlsThemeThemed &&
							XPThemes.IsThemeActive )
						{
							resName = "CloseButtonXP.ico";
						}
						else
						{						
							resName = "CloseButton.ico";
						}
					}
					break;
				}
				case PaneButton.Maximize:
				{
					if ( pane.Maximized )
					{
						if ( this.IsVCStyleCaption )
						{
							resName = "ExpandButtonVC.ico";

							if ( pane.HasVerticalCaption )
								buttonImageType = PaneButtonImage.VCExpandRight;
							else
								buttonImageType = PaneButtonImage.VCExpandDown;
						}
						else
						{
							buttonImageType = PaneButtonImage.Restore;
							resName = "RestoreButton.ico";
						}
					}
					else if ( this.IsVCStyleCaption )
					{
						resName = "ExpandButtonVC.ico";

						if ( pane.HasVerticalCaption )
							buttonImageType = PaneButtonImage.VCExpandLeft;
						else
							buttonImageType = PaneButtonImage.VCExpandUp;
					}
					else
					{
						buttonImageType = PaneButtonImage.Maximize;
						resName = "MaximizeButton.ico";
					}

					break;
				}
				case PaneButton.Minimize:
				{
					if ( this.IsVCStyleCaption )
					{
						resName = "ExpandButtonVC.ico";

						if ( pane.HasVerticalCaption )
							buttonImageType = PaneButtonImage.VCExpandLeft;
						else
							buttonImageType = PaneButtonImage.VCExpandUp;
					}
					else if ( pane.Minimized )
					{
						buttonImageType = PaneButtonImage.Restore;
						resName = "RestoreButton.ico";
					}
					else
					{
						buttonImageType = PaneButtonImage.Minimize;
						resName = "MinimizeButton.ico";
					}

					break;
				}
				case PaneButton.Pin:
				{
					if ( pane.IsUnpinned )
					{
						buttonImageType = PaneButtonImage.Unpin;
						resName = "UnpinButton.ico";
					}
					else
					{
						buttonImageType = PaneButtonImage.Pin;
						resName = "PinButton.ico";
					}

					break;
				}
			}

			// The enum value is used directly as an array index into a cache sized by the number
			// of PaneButtonImage values, so those values must run from 0 without gaps.
			int index = (int)buttonImageType;

			// Slots are filled once and keyed by image type rather than resource name, so
			// whichever of the two Close icons is loaded first keeps being returned for Close.
			if ( this.paneButtonImages == null )
			{
				int length = Enum.GetValues( typeof( PaneButtonImage ) ).Length;

				this.paneButtonImages = new Image[ length ];
				this.paneButtonImageStreams = new Stream[ length ];
			}

			// get the appropriate image
			if ( this.paneButtonImages[ index ] == null )
			{
				Stream stream = typeof( UltraDockManager ).Module.Assembly.GetManifestResourceStream( typeof( UltraDockManager ), resName );

				// The stream is kept with the image because GDI+ needs the source stream to stay
				// open for the lifetime of an image made by Image.FromStream.
				this.paneButtonImageStreams[ index ] = stream;
				this.paneButtonImages[ index ] = Image.FromStream( stream );

				// Each PaneButtonImage slot loads its own copy of the resource, so the four VC
				// expand images can share ExpandButtonVC.ico and each is rotated once here and
				// cached already rotated. Up is the resource as stored, Down flips it vertically,
				// Right turns it 90 degrees clockwise and Left also mirrors that horizontally.
				switch ( buttonImageType )
				{
					case PaneButtonImage.VCExpandUp:
					{
						break;
					}
					case PaneButtonImage.VCExpandDown:
					{
						this.paneButtonImages[ index ].RotateFlip( RotateFlipType.RotateNoneFlipY );
						break;
					}
					case PaneButtonImage.VCExpandLeft:
					{
						this.paneButtonImages[ index ].RotateFlip( RotateFlipType.Rotate90FlipX );
						break;
					}
					case PaneButtonImage.VCExpandRight:
					{
						this.paneButtonImages[ index ].RotateFlip( RotateFlipType.Rotate90FlipNone );
						break;
					}
				}

			}

			return this.paneButtonImages[ index ];

		}
		#endregion GetPaneButtonImage

		#region RepositionPane

		/// <summary>
		/// When a dock area is moved without flattening, a new group initialized from its
		/// properties is inserted at index in newParent and the dock area's children are moved
		/// under it; the dock area itself is not moved.
		/// </summary>
		internal void RepositionPane(
			DockablePaneBase paneToReposition,
			DockableGroupPane newParent,
			int index,
			bool flatten,
			bool removeUnused)
		{
			// if its a dock area and it's not being flattened, create
			// a new dockable group, move the pane to it, and then
			// move the dock area children into the new group container
			// under the dock area
			//
			if (paneToReposition is DockAreaPane && !flatten)
			{
				// create the automatically generated dockable group that will
				// be the child of the dock area
				//
				DockableGroupPane dg = new DockableGroupPane();

				// initialize it from the dock area
				dg.InitializeFrom(paneToReposition, PropertyCategories.All);

				// cast the pane to a dock area
				//
				DockAreaPane dockArea = (DockAreaPane)paneToReposition;

				// move the dock area into the group
				//
				newParent.Panes.Insert(dg, index);

				// move the dock area children into the
				// created container
				//
				for (int i = dockArea.Panes.Count - 1; i >= 0; --i)
				{
					// get the child pane
					//
					DockablePaneBase pane = dockArea.Panes[i];

					// Runs from the end so panes taken out of the dock area don't shift the
					// positions still to be visited.
					this.MovePanes( pane, dg, i, flatten);
				}
			}
			else
			{
				this.MovePanes( paneToReposition, newParent, index, flatten);
			}

			// if specified, remove unused dock areas
			if ( removeUnused )
				this.RemoveUnreferencedDockAreas();

		}
		internal void MovePanes(
			DockablePaneBase pane,
			DockableGroupPane newParent, 
			int index,
			bool flatten)

		{
			this.MovePanes(pane, newParent, index, flatten, false);
		}

		/// <summary>
		/// Closed and unpinned panes stay where they are unless includeHiddenPanes is set, and the
		/// other overload always passes false. Children are taken last to first and each goes to
		/// position 0, so order survives: children A, B, C arrive as C, then B before it, then A,
		/// giving A, B, C.
		/// </summary>
		private void MovePanes(
			DockablePaneBase pane,
			DockableGroupPane newParent, 
			int index,
			bool flatten,
			bool includeHiddenPanes)

		{
			if (!includeHiddenPanes)
			{
				if (pane.Closed || pane.IsUnpinned)
					return;
			}

			// remove the pane
			//
			if (pane.Parent != null && pane is DockableControlPane)
			{
				// The flag is raised only around the removal, so PaneRemoved returns early and the
				// pane keeps its container and manager link while it moves.
				pane.IsBeingRepositioned = true;

				// if the index was passed in as -1 (the end of the collection),
				// get the actual index from the pane's current parent. this
				// will redefine the positioning the panes
				//
				if (index == -1)
					index = pane.Parent.Panes.IndexOf(pane);

				pane.Parent.Panes.Remove(pane);
				pane.IsBeingRepositioned = false;
			}

			// An index of -1 was replaced by the pane's current position if it had a parent;
			// otherwise it falls back to 0 here.
			if ( index == -1 )
				index = 0;

			// if its a control pane, move it to its new parent
			//
			if (pane is DockableControlPane)
			{
				// Only control panes are inserted themselves; a group is never moved, only its
				// control-pane descendants, and a group without any control pane is skipped.
				newParent.Panes.Insert(pane, index);
			}	
			else if ( pane is DockableGroupPane 
				&& ( (DockableGroupPane)pane ).HasChildControlPane( true ) )
			{
				// if it has a group pane child, and we are flattening, then the
				// new parent we want to work with is the current layer (so that the children are merged
				// in together). if we are not flattening, then we need to clone it somewhat, and initialize
				// it's properties so we can move all the data down a pane layer

				DockableGroupPane parentOfSource, parentOfDest;
				// Flattening pours the children straight into newParent; otherwise a clone of the
				// group, marked as automatically generated, is appended to newParent and receives
				// them, keeping one nesting level.
				if ( flatten )
				{
					parentOfSource = (DockableGroupPane)pane;
					parentOfDest = newParent;
				}
				else
				{
					parentOfSource = (DockableGroupPane)pane;
					parentOfDest = (DockableGroupPane)((ICloneable)pane).Clone();
					parentOfDest.AutomaticallyGenerated = true;
					
					newParent.Panes.Add(parentOfDest);
				}

				// cycle through the children of the pane to figure out which ones
				// are control panes and meet the criteria
				//
				for (int i = parentOfSource.Panes.Count - 1; i >= 0; --i)
				{
					// get the child pane
					//
					DockablePaneBase childPane = parentOfSource.Panes[i];

					// move the child pane
					//
					MovePanes( childPane, parentOfDest, 0, flatten);
				}
			}
		}

		#endregion //RepositionPane

		#region TogglePanes

		/// <summary>
		/// Toggles the specified pane to either docked or floating state
		/// </summary>
		/// <param name="pane">The pane to toggle</param>
		/// <param name="floatPane">True if we are toggling to floating state</param>

		private void TogglePanes(
			DockablePaneBase pane,
			bool floatPane)
		{
			if (pane.Closed || pane.IsUnpinned)
				return;

			// Layout is suspended here only if it isn't already, and resumed only in that case.
			bool isLayoutSuspended = this.IsLayoutSuspended;

			if (!isLayoutSuspended)
				this.SuspendLayout();

			// cast the parent to a dockable group, and walk through all the children,
			// moving them to the new position, if the pane(s) are control panes
			// and are not or are docked (depending on floatPane flag)
			DockableGroupPane currentGroup = pane as DockableGroupPane;

			if (currentGroup != null)
			{
				// Children are visited only when some control pane has a remembered parent of the
				// target state to return to.
				if (floatPane && currentGroup.HasControlPaneWithDockedParent ||
					!floatPane && currentGroup.HasControlPaneWithFloatingParent)
				{
					for (int index = currentGroup.Panes.Count - 1; index >= 0; --index)
					{
						DockablePaneBase child = currentGroup.Panes[currentGroup.Panes.Count - 1 - index];

						// move the pane
						this.TogglePanes(child, floatPane);
					}
				}
			}
			else if (pane is DockableControlPane)
			{
				// just move the control pane (but only if the parents are matched up
				if (floatPane && pane.ParentFloating != null)
				{
					// Returns the pane to its remembered floating or docked group at the
					// remembered index.
					MovePanes(pane, pane.ParentFloating, pane.ParentFloatingIndex, false);
				}
				else if (!floatPane && pane.ParentDocked != null)
				{
					MovePanes(pane, pane.ParentDocked, pane.ParentDockedIndex, false);
				}

			}

			if (!isLayoutSuspended)
				this.ResumeLayout();
		}

		/// <summary>
		/// True for any other pane with the same ParentFloating as the given pane, including when
		/// both are null; the pane itself never matches.
		/// </summary>
		private bool DoesPaneHaveFloatingParent(DockablePaneBase paneToCheck, object pane)
		{

			if (paneToCheck == pane)
				return false;

			return
				paneToCheck.ParentFloating == ((DockablePaneBase)pane).ParentFloating;
		}
		#endregion //TogglePanes

		#region FloatPane

		internal void FloatPane(DockablePaneBase pane, bool toggleState, Rectangle bounds)
		{
			if (pane.Closed || pane.IsUnpinned)
				return;

			// Floating MDI windows not supported
			if (pane is DockableControlPane && ((DockableControlPane)pane).IsMdiChild)
				((DockableControlPane)pane).IsMdiChild = false;

			DockableGroupPane currentGroup = pane as DockableGroupPane;

			// Indexes are stored before any pane moves, so they describe the layout as it was.
			pane.StoreCurrentIndexes();

			// make sure that the child panes aren't just groups
			if (currentGroup != null && !currentGroup.HasChildControlPane(true))
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_47"));

			// if its not a group, see if it needs to be toggled
			if ( toggleState && 
				currentGroup != null)
				toggleState = currentGroup.HasControlPaneWithFloatingParent;

			// only control panes can be undocked. so check to see if we
			// should toggle the state of the undock button.
			if (pane is DockableControlPane && pane.ParentFloating == null)
				toggleState = false;

			// Toggling returns panes to their remembered floating groups; a new floating dock area
			// is then built only for panes that had none, or for all of them when not toggling.
			if (toggleState)
			{
				this.TogglePanes(pane, true);
			}

			/* Generate a DockAreaPane to contain this dockable pane group */
			if (!toggleState || 
				(currentGroup != null && currentGroup.HasControlPaneWithoutFloatingParent))
			{
				DockAreaPane container;

				if (currentGroup != null)
				{
					// create the dock area group
					container = new DockAreaPane(DockedLocation.Floating);

					// copy properties
					container.InitializeFrom(pane, PropertyCategories.All);

					// clear some properties
					container.Text = string.Empty;
					// The generated area copies the group's properties but not its caption texts.
					container.TextTab = null;

					// this is an auto-generated group
					container.AutomaticallyGenerated = true;

					// move the child panes from the current group into the new one
					for (int i = currentGroup.Panes.Count - 1; i >= 0; --i)
					{
						// get the child pane
						//
						DockablePaneBase childPane = currentGroup.Panes[i];

						// move the pane (prepend the child pane)
						this.MovePanes( childPane, container, 0, false);
					}
				}
				else
				{
					// create the dock area group
					container = new DockAreaPane(DockedLocation.Floating);

					// this is an auto-generated group
					container.AutomaticallyGenerated = true;
						
					// use the move panes method
					this.MovePanes( pane, container, 0, false);
				}

				// set the group's floating rect
				container.FloatingLocation = bounds.Location;
				// bounds sets both the location and the size of the new floating area.
				container.Size = bounds.Size;

				// add the group to the dock areas
				this.DockAreas.Add(container);
			}

			// before finishing, remove or refresh any dock areas that
			// are no longer needed
			this.RemoveUnreferencedDockAreas();
		}
		#endregion //FloatPane

		#region DockPane
		/// <summary>
		/// Docks a floating pane to the side of the dockable controls layer indicated.
		/// </summary>
		/// <param name="pane">The pane to dock</param>
		/// <param name="side">The side to dock it.</param>
		internal void DockPane(DockablePaneBase pane, DockedSide side, int index, Size size)
		{
			// index is used both for the pane's place in the new area and for the area's place in
			// DockAreas.
			DockAreaPane newParent = null;

			// cast the parent to a dockable group, and walk through all the children,
			// moving them to the new position, if the pane(s) are control panes
			// and are not or are docked (depending on floatPane flag)
			DockableGroupPane currentGroup = pane as DockableGroupPane;

			// create the pane at the requested location
			DockedLocation location = DockAreaPane.DockedSideToDockedLocation(side);

			if (currentGroup != null)
			{
				// create the dock area group
				newParent = new DockAreaPane(location);

				// copy properties
				newParent.InitializeFrom(pane, PropertyCategories.All);

				// clear some properties
				newParent.Text = string.Empty;
				newParent.TextTab = null;

				// this is an auto-generated group
				newParent.AutomaticallyGenerated = true;

				for (int i = currentGroup.Panes.Count - 1; i >= 0; --i)
				{
					// get the child pane
					//
					DockablePaneBase childPane = currentGroup.Panes[i];

					// move the pane containing the child pane
					this.MovePanes( childPane, newParent, 0, false);
				}
			}
			else
			{
				// just move the control pane
				// create the dock area group
				newParent = new DockAreaPane(location);

				// this is an auto-generated group
				newParent.AutomaticallyGenerated = true;

				this.MovePanes( pane, newParent, index, false);
			}

			// set the floating rect
			newParent.Size = size;

			// add the group to the dock areas

			this.DockAreas.Insert( newParent, index );

			// we need to purge items here
			this.RemoveUnreferencedDockAreas();
		}
		/// <summary>
		/// Docks a floating pane to the side of the dockable controls layer indicated.
		/// </summary>
		/// <param name="pane">The pane to dock</param>
		/// <param name="toggleState">Whether to explicitly respect the current state or not to.</param>
		/// <param name="side">The side to dock it.</param>
		internal DockAreaPane DockPane(DockablePaneBase pane, bool toggleState, DockedSide side, Size size)
		{
			// Closed or unpinned panes give null; null is also returned when toggling sent every
			// pane back to a docked parent and no new area was built.
			if (pane.Closed || pane.IsUnpinned)
				return null;

			DockAreaPane newParent = null;

			pane.StoreCurrentIndexes();

			// cast the parent to a dockable group, and walk through all the children,
			// moving them to the new position, if the pane(s) are control panes
			// and are not or are docked (depending on floatPane flag)
			DockableGroupPane currentGroup = pane as DockableGroupPane;

			// make sure that the child panes aren't just groups
			if (currentGroup != null && !currentGroup.HasChildControlPane(true))
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_47"));

			// if its not a group, see if it needs to be toggled
			if (toggleState && currentGroup != null)
				toggleState = currentGroup.HasControlPaneWithDockedParent;

			// only control panes can be undocked. so check to see if we
			// should toggle the state of the undock button.
			if (pane is DockableControlPane && pane.ParentDocked == null)
				toggleState = false;

			if (toggleState)
			{
				this.TogglePanes(pane, false);
			}

			// Generate a DockAreaPane to contain this dockable pane group
			if (!toggleState || 
				(currentGroup != null && currentGroup.HasControlPaneWithoutDockedParent))
			{
				// create the pane at the requested location
				DockedLocation location = DockAreaPane.DockedSideToDockedLocation(side);

				if (currentGroup != null)
				{
					// create the dock area group
					newParent = new DockAreaPane(location);

					// copy properties
					newParent.InitializeFrom(pane, PropertyCategories.All);

					// clear some properties
					newParent.Text = string.Empty;
					newParent.TextTab = null;

					// this is an auto-generated group
					newParent.AutomaticallyGenerated = true;

					for (int i = currentGroup.Panes.Count - 1; i >= 0; --i)
					{
						// get the child pane
						//
						DockablePaneBase childPane = currentGroup.Panes[i];

						// move the pane containing the child pane
						this.MovePanes( childPane, newParent, 0, false);
					}
				}
				else
				{
					// just move the control pane
					// create the dock area group
					newParent = new DockAreaPane(location);

					// this is an auto-generated group
					newParent.AutomaticallyGenerated = true;

					this.MovePanes( pane, newParent, 0, false);
				}

				// set the floating rect
				newParent.Size = size;

				// add the group to the dock areas

				this.DockAreas.Add( newParent );
			}

			// we need to purge items here
			this.RemoveUnreferencedDockAreas();

			return newParent;
		}
		#endregion //DockPane

		#endregion //DockablePaneBase

		#endregion //overridden methods of DockableGroupPane
	}

}
