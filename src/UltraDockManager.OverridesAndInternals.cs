using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinDock.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinDock
{
	#region UltraDockManager

	/// <summary>
	/// The UltraDockManager control provides a dockable windowing environment for a parent control or form.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The UltraDockManager component provides containers (called "panes") that can
	/// be docked in eight different dockable regions. In addition, these panes can be 
	/// auto-hidden or floated. Both
	/// control surfaces and container objects can be added to the panes. This functionality
	/// turns complex user interfaces like the Microsoft Outlook application style UI 
	/// like the IDE environment of VisualStudio.NET so easy programmed that every 
	/// developer can afford adding these features.
	/// </para>
	/// </remarks>
	public partial class UltraDockManager : Infragistics.Win.UltraComponentControlManagerBase,
		IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider
	{
		#region Constructors and Destructors

		//
		/// <summary>
		/// Called by the .NET framework to unhook event handlers.
		/// </summary>
		/// <param name="disposing">True, when called from <see cref="Dispose()"/></param>
		protected override void Dispose(bool disposing)
		{	
			if ( disposing )
			{
				// Set first so that code run during teardown sees IsDisposing. For example,
				// VerifyFillPane returns early and RemoveUnreferencedDockAreas skips the
				// group-pane pass.
				this.isDisposing = true;

				this.HostControl = null;

				if ( this.tooltip != null)
				{
					this.tooltip.Dispose();
					this.tooltip = null;
				}

				if ( this.unpinnedTabAreaAppearanceHolder != null )
				{
					// The handler is unhooked before Reset so that resetting the holder does not
					// send change notifications back into a manager being torn down.
					this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.unpinnedTabAreaAppearanceHolder.Reset();
					this.unpinnedTabAreaAppearanceHolder = null;
				}
				
				if ( this.splitterBarAppearanceHolder != null )
				{
					this.splitterBarAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.splitterBarAppearanceHolder.Reset();
					this.splitterBarAppearanceHolder = null;
				}

				if ( this.appearances != null && !this.appearances.Disposed )
				{
					this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.appearances.Dispose();
					this.appearances = null;
				}

				if ( this.dockAreas != null && !this.dockAreas.Disposed )
				{
					this.dockAreas.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.dockAreas.Dispose();
					this.dockAreas = null;
				}

				if ( this.controlPanes != null && !this.controlPanes.Disposed )
				{
					this.controlPanes.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.controlPanes.Dispose();
					this.controlPanes = null;
				}
			
				if ( this.defaultGroupSettings != null && !this.defaultGroupSettings.Disposed )
				{
					this.defaultGroupSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.defaultGroupSettings.Dispose();
					this.defaultGroupSettings = null;
				}

				if ( this.defaultPaneSettings != null && !this.defaultPaneSettings.Disposed )
				{
					this.defaultPaneSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.defaultPaneSettings.Dispose();
					this.defaultPaneSettings = null;
				}

				if ( this.paneButtonImages != null )
				{
					foreach ( Image image in this.paneButtonImages )
					{
						if ( image != null )
							image.Dispose();
					}

					// Images are disposed before their streams are closed, because GDI+ images
					// created from a stream need that stream for as long as the image lives.
					foreach ( Stream stream in this.paneButtonImageStreams )
					{
						if ( stream != null )
							stream.Close();
					}

					this.paneButtonImages = null;
					this.paneButtonImageStreams = null;
				}

				if ( this.contextMenu != null )
				{
					this.contextMenu.Popup -= new System.EventHandler(this.OnMenuPopup);
					this.contextMenu.Dispose();
					this.contextMenu = null;
				}

				this.DeleteSavedManagerSettings();

				if (this.parentManager != null)
					this.parentManager.Clear();
			}

			// The base class is always disposed, whether or not disposing is true.
			base.Dispose( disposing );
		}
		
		#endregion //Constructors and Destructors

		#region ISupportInitialize Members

		/// <summary>
		/// Invoked when initialization of the component begins.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		/// <summary>
		/// Invoked when initialization of the component ends.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}

		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Updates the visibility of the controls created by the manager.
		/// </summary>
		protected override void ChangeControlsVisibleState()
		{
			if (!this.IsInitialized)
				return;

			this.UpdatePanesCollection();

			bool visible = this.Visible;
			// Only the outermost caller opens and closes the update batch, so a nested call does
			// not end an update it did not begin.
			bool wasUpdating = this.IsUpdating;

			if (!wasUpdating)
				this.BeginUpdate();

			try
			{
				// Always touches exactly four tab areas.
				for (int i = 0; i < 4; i++)
				{
					UnpinnedTabArea tabArea = this.tabAreas[i];
					tabArea.UpdateSize();
				}

				foreach (WindowDockingArea dockingArea in this.WindowDockingAreas)
				{
					// Hidden whenever the manager is hidden or the area has no dock area pane.
					// Otherwise the area follows its pane's visibility.
					if (!visible || dockingArea.DockAreaPane == null)
						dockingArea.Visible = false;
					else
						dockingArea.Visible = dockingArea.DockAreaPane.IsVisible;
				}

				this.ResetFloatingWindowVisibility(visible);
			}
			finally
			{
				if (!wasUpdating)
					this.EndUpdate();
			}
		}

		/// <summary>
		/// Updates the enabled state of the controls created by the manager.
		/// </summary>
		protected override void ChangeControlsEnabledState()
		{
			if (!this.IsInitialized)
				return;

			this.UpdatePanesCollection();

			bool enabled = this.Enabled;
			bool wasUpdating = this.IsUpdating;

			if (!wasUpdating)
				this.BeginUpdate();

			try
			{
				for (int i = 0; i < 4; i++)
				{
					UnpinnedTabArea tabArea = this.tabAreas[i];
					tabArea.Enabled = enabled;
				}

				foreach (WindowDockingArea dockingArea in this.WindowDockingAreas)
					dockingArea.Enabled = enabled;

				foreach (FloatingWindowContainer window in this.FloatingWindows)
					window.Enabled = enabled;
			}
			finally
			{
				if (!wasUpdating)
					this.EndUpdate();
			}
		}

		/// <summary>
		/// Dirties the elements of the controls created by the manager.
		/// </summary>
		protected override void DirtyChildElements()
		{
			if (!this.IsInitialized)
				return;

			this.InvalidateAutoHideControl(true, false);
			this.InvalidateUnpinnedTabAreas(true, false);
			this.InvalidatePaneControls(true, false, true);
		}

		/// <summary>
		/// Invalidates the controls created by the manager.
		/// </summary>
		protected override void InvalidateControls()
		{
			if (!this.IsInitialized)
				return;

			this.InvalidateUnpinnedTabAreas(false, false);
			this.InvalidatePaneControls(false, false, true);
		}

		#endregion

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a sub object has changed.
		/// </summary>
		/// <param name="propChangeInfo">Information about the property change</param>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// Unreferenced dock areas are not pruned while the component is initializing. Pane
			// removal and clearing trigger the pruning only afterwards.
			if (!this.IsInitializing)
			{
				switch ((PropertyIds)propChangeInfo.PropId)
				{
					case PropertyIds.ControlPaneRemoved:
					case PropertyIds.ControlPaneClear:
						this.RemoveUnreferencedDockAreas();
						break;
				}
			}

			Enum triggerId = propChangeInfo.FindTrigger(null).PropId;

			// Pinned changes refresh the unpinned tab areas before the design-time size filter and
			// before any source matching.
			if (triggerId is PropertyIds && (PropertyIds)triggerId == PropertyIds.Pinned)
				this.InvalidateUnpinnedTabAreas(true, true);

			// A pane's text sizes its unpinned tab and shows in the flyout's caption.
			if (triggerId is DockablePaneBase.PanePropIds && ((DockablePaneBase.PanePropIds)triggerId == DockablePaneBase.PanePropIds.Text ||
				(DockablePaneBase.PanePropIds)triggerId == DockablePaneBase.PanePropIds.TextTab))
			{
				this.InvalidateUnpinnedTabAreas(true, true);
				this.InvalidateAutoHideControl(true, false);
			}

			// ignore size changes at design time
			if (this.IsDesignMode && triggerId is PropertyIds && (PropertyIds)triggerId == PropertyIds.Size)
				return;

			// The Has check comes first, so the holder's RootAppearance is read only when a
			// splitter bar appearance exists.
			if (this.HasSplitterBarAppearance && propChangeInfo.Source == this.splitterBarAppearanceHolder.RootAppearance)
			{
				this.InvalidateAutoHideControl(true, false);
				this.InvalidatePaneControls(false, false, false);
				base.NotifyPropChange(PropertyIds.SplitterBarAppearance, propChangeInfo);
				return;
			}

			if (this.HasUnpinnedTabAreaAppearance && propChangeInfo.Source == this.unpinnedTabAreaAppearanceHolder.RootAppearance)
			{
				this.InvalidateUnpinnedTabAreas(true, false);
				base.NotifyPropChange(PropertyIds.UnpinnedTabAreaAppearance, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.controlPanes)
			{
				// Only a change to the collection itself, one with no trigger, bumps the version.
				// A property change on a pane inside it does not.
				if (propChangeInfo.Trigger == null)
					this.IncrementPanesCollectionVersion();

				base.NotifyPropChange(PropertyIds.ControlPanes, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.appearances)
			{
				base.NotifyPropChange(PropertyIds.Appearances, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.dockAreas)
			{
				this.IncrementPanesCollectionVersion();
				base.NotifyPropChange(PropertyIds.DockAreas, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.defaultGroupSettings)
			{
				this.InvalidatePaneControls(true, false, true);
				this.DirtyTabManagers(Utilities.GetTabChangeType(PropertyIds.DefaultGroupSettings, propChangeInfo));

				foreach (DockAreaPane dockArea in this.DockAreas)
					dockArea.ResumeLayout();

				base.NotifyPropChange(PropertyIds.DefaultGroupSettings, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.defaultPaneSettings)
			{
				this.InvalidateUnpinnedTabAreas(true, true);
				this.InvalidatePaneControls(true, false, true);
				this.DirtyTabManagers(Utilities.GetTabChangeType(PropertyIds.DefaultPaneSettings, propChangeInfo));

				foreach (DockAreaPane dockArea in this.DockAreas)
					dockArea.ResumeLayout();

				base.NotifyPropChange(PropertyIds.DefaultPaneSettings, propChangeInfo);
				return;
			}
		}

		#endregion // OnSubObjectPropChanged
		
		#region Internal Methods

		private bool RemoveUnreferencedGroupPanes()
		{
			// Returns false when the manager is unhooking, has layout suspended, or is being
			// disposed in the designer. This also stops the repeat loop in
			// RemoveUnreferencedDockAreas.
			if ( this.IsUnhooking || this.IsLayoutSuspended || (this.IsDesignMode && this.IsDisposing))
				return false;

			IncrementPanesCollectionVersion();

			UpdatePanesCollection();

			// SuspendLayout reports whether layout was already suspended. Layout is resumed only
			// if this call did the suspending, so an outer suspension is left intact.
			bool wasLayoutSuspended = SuspendLayout();

			bool madeAChange = false;

			foreach (DictionaryEntry entry in this.panesCollection)
			{
				// Look for DockableGroupPane's
				DockableGroupPane groupPane = entry.Value as DockableGroupPane;
				if (groupPane != null && !groupPane.Disposed)
				{
					bool isDockArea = (groupPane is DockAreaPane);
					DockableGroupPane parentPane = groupPane.Parent;

					if (parentPane == null && !isDockArea)
						continue; // only dock areas can have no parent
					
					// Count the control panes referencing this grouppane
					int hits = 0;
					foreach ( DockableControlPane testPane in this.ControlPanes )
					{
						if ( (testPane.ParentDocked == groupPane) || (testPane.ParentFloating == groupPane) )
							hits++;
					}

					// remove a pointless group pane
					if ( hits < 2 || ( !isDockArea && groupPane.ChildPaneStyle == groupPane.Parent.ChildPaneStyle ) )
					{
						// Non-dock-area groups fall into one of four cases. A single control pane
						// is lifted to the parent. An empty group that one control pane still
						// references has that reference moved to the parent. An unreferenced empty
						// group is dropped. A group whose split style matches its parent is
						// flattened, except for tab and sliding groups.
						if (!isDockArea)
						{
							// If the group pane has a single control pane, then move the control pane up
							// to the parent and remove the group pane
							if ( groupPane.Panes.Count == 1 && hits == 1
								 && groupPane.Panes[0] is DockableControlPane ) 
							{
								// Move the item at the same index that the grouppane was located
								int groupIndex = groupPane.Parent.Panes.IndexOf( groupPane );
								// The lone control pane is inserted at the index the group pane
								// held, so it takes the group's place. For example, with the
								// parent holding [A, G, B], C goes in at 1 and removing G leaves
								// [A, C, B].
								MovePanes(groupPane.Panes[0], parentPane, groupIndex, false, true);
								
								groupPane.Parent.Panes.Remove(groupPane);
								madeAChange = true;
							}
							// If there are no panes, then update the location of any control panes that reference
							// this pane, and then remove the group pane
							else if ( groupPane.Panes.Count == 0 && hits == 1 ) 
							{
								// determine if the pane is docked or floating
								bool isDocked = (groupPane.DockedState == DockedState.Docked);

								// update the location of all control panes that reference this group pane
								foreach (DockableControlPane testPane in this.ControlPanes)
								{
									bool isTestPaneDocked = (testPane.DockedState == DockedState.Docked);

									// Only the parent reference that matches the removed group's
									// docked or floating state is moved to the surviving parent
									// pane.
									if (!isDocked && isTestPaneDocked && testPane.ParentFloating == groupPane)
									{
										testPane.SetParentFloating(parentPane);
									}
									else if (isDocked)
									{
										if (isTestPaneDocked && testPane.ParentDocked == groupPane)
										{
											testPane.SetParentDocked(parentPane);
										}
									}
								}

								// remove the group pane
								groupPane.Parent.Panes.Remove(groupPane);
								madeAChange = true;
							}
								// remove pointless group pane if no control panes reference it
							else if (groupPane.Panes.Count == 0 && hits == 0)
							{
								groupPane.Parent.Panes.Remove( groupPane );

								madeAChange = true;
							}
							else if ( groupPane.ChildPaneStyle == groupPane.Parent.ChildPaneStyle
								  && groupPane.ChildPaneStyle != ChildPaneStyle.TabGroup
								  && groupPane.ChildPaneStyle != ChildPaneStyle.SlidingGroup ) 
							{
								// The group panes childPaneStyle matches its parent so remove it and move its panes to the parent
								// and remove the pointless group pane

								int index = parentPane.Panes.IndexOf( groupPane );

								// Going from the last child to the first and inserting each at the
								// same index keeps the original order. For example, if G sits at
								// index 2 and holds [X, Y, Z], Z is inserted at 2, then Y, then X,
								// so the parent reads X, Y, Z ahead of G. Counting down also stays
								// valid while children leave groupPane.Panes.
								for (int i = groupPane.Panes.Count - 1; i >= 0; i-- ) 
								{
									MovePanes(groupPane.Panes[i], parentPane, index, false, true);
								}

								// determine if the pane is docked or floating
								bool isDocked = (groupPane.DockedState == DockedState.Docked);

								// update the location of all control panes that reference this group pane
								foreach (DockableControlPane testPane in this.ControlPanes)
								{
									bool isPaneDocked = (testPane.DockedState == DockedState.Docked);

									if (!isDocked && isPaneDocked && testPane.ParentFloating == groupPane)
									{
										testPane.SetParentFloating(parentPane);
									}
									else if (isDocked)
									{
										if (isPaneDocked && testPane.ParentDocked == groupPane)
										{
											testPane.SetParentDocked(parentPane);
										}
									}

								}

								// remove the group pane
								parentPane.Panes.Remove( groupPane );

								madeAChange = true;
							}

						}
						else if ( isDockArea && hits == 0 && groupPane.Panes.Count == 1 && groupPane.Panes[0] is DockableGroupPane)
						{
							// Allow the dockAreaPane to absorb its only DockableGroupPane child if
							// no control panes reference it.
						 
							DockableGroupPane childGroup = groupPane.Panes[0] as DockableGroupPane;
							// InitializeFrom copies every property category from the absorbed
							// child, so the dock area's own size is saved here and put back
							// afterwards.
							Size size = groupPane.Size;

							groupPane.InitializeFrom(childGroup, PropertyCategories.All);
							groupPane.Size	   = size;

							for (int i = childGroup.Panes.Count - 1; i >= 0; i-- ) 
							{
								MovePanes(childGroup.Panes[i], groupPane, i, false, true);
							}

							// determine if the pane is docked or floating
							bool isDocked = (groupPane.DockedState == DockedState.Docked);

							// update the location of all control panes that reference this group pane
							foreach (DockableControlPane testPane in this.ControlPanes)
							{
								bool isTestPaneDocked = (testPane.DockedState == DockedState.Docked);

								if (!isDocked && isTestPaneDocked && testPane.ParentFloating == childGroup)
								{
									testPane.SetParentFloating(groupPane);
								}
								else if (isDocked && !isTestPaneDocked && testPane.ParentDocked == childGroup)
								{
									testPane.SetParentDocked(groupPane);
								}
							}

							// remove the group pane
							groupPane.Panes.Remove(childGroup);

							madeAChange = true;
						}						
					}
				}
			}

			if (!wasLayoutSuspended)
				ResumeLayout();

			return madeAChange;
		}


		//
		/// <summary>
		/// Removes dock areas that are no longer referenced by any panes.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// An unreference dock area exists usually after a pane has been removed from the manager or its drag criteria has changed.
		/// </p>
		/// </remarks>
		internal void RemoveUnreferencedDockAreas()
		{
			if ( this.IsUnhooking || this.IsLayoutSuspended || (this.IsDesignMode && this.IsDisposing))
				return;

			// since many PropertyChanged notifications will come into this method call
			// first process any panes that may need to be removed. Because panes are nested
			// in other panes, the FindPaneWithCriteria might return false if an outter pane
			// is process before the inner pane is removed.
			if (!this.IsDisposing)
			{
				// Removing one group pane can leave its parent with too few children or a matching
				// style, so the pass repeats until it reports no change. The loop ends because
				// RemoveUnreferencedGroupPanes returns false as soon as it bails out or finds
				// nothing to remove.
				while (RemoveUnreferencedGroupPanes()) { }
			}

			IncrementPanesCollectionVersion();

			DoesPaneMeetCriteria predicate = new DoesPaneMeetCriteria(this.DoesDockAreaHaveControlPaneReferenced);

			// Goes backwards because dock areas are removed from the collection inside the loop.
			for (int i = this.DockAreas.Count - 1; i >= 0; i--)
			{
				DockAreaPane dockArea = this.DockAreas[i];
				DockablePaneBase referencingPane = null;
				// A dock area with no manager keeps referencingPane null, so it is always removed.
				if (dockArea.Manager != null)
					referencingPane = FindPaneWithCriteria(dockArea, predicate);

				if (referencingPane == null)
					this.DockAreas.Remove(dockArea);
			}
		}

		private bool DoesDockAreaHaveControlPaneReferenced(DockablePaneBase pane, object dockArea)
		{
			// by doing the check here, it can avoid some copnfusion later on in the method
			if ( pane is DockAreaPane ) return false;

			DockAreaPane currentDockArea = (DockAreaPane)dockArea;

			// References held only by InternalId count the same as direct object references.
			if ((pane.ParentDocked == currentDockArea || pane.ParentDockedId == currentDockArea.InternalId) ||
				(pane.ParentFloating == currentDockArea || pane.ParentFloatingId == currentDockArea.InternalId))
				return true;

			// An indirect reference through a nested group whose dock area is this one also keeps
			// the dock area alive.
			if (pane.ParentDocked != null && pane.ParentDocked.DockAreaPane == currentDockArea ||
				pane.ParentFloating != null && pane.ParentFloating.DockAreaPane == currentDockArea)
				return true;


			return false;
		}

		//
		internal void AfterDragChange()
		{
			foreach (FloatingWindowContainer window in this.FloatingWindows)
			{
				window.EnsureCaptionIsVisible();
			}
		}

		//
		internal void ResolveCaptionButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			CaptionStyle captionStyle = this.CaptionStyleResolved;
			bool isVC6 = captionStyle == CaptionStyle.VC6;
			bool isWindows = captionStyle == CaptionStyle.Windows;

			// backcolor
			if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
				0 != (requestedProps & AppearancePropFlags.BackColor))
			{
				if (isVC6 || isWindows)
					appearance.BackColor = SystemColors.Control;
				else
					appearance.BackColor = Color.Transparent;

				// BackColor is always resolved here, to Control or Transparent, so its flag is
				// cleared in both cases. ForeColor and BorderColor3DBase are resolved only for VC6
				// and Windows.
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// forecolor
			if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
				0 != (requestedProps & AppearancePropFlags.ForeColor))
			{
				if (isVC6 || isWindows)
				{
					appearance.ForeColor = SystemColors.ControlText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
			
			// border color 3d
			if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) &&
				0 != (requestedProps & AppearancePropFlags.BorderColor3DBase))
			{
				if (isVC6 || isWindows)
				{
					// Depends on the BackColor step above, because it may use the value that step
					// just filled in.
					appearance.BorderColor3DBase = appearance.BackColor;
					requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}
			}
		}

		//
		internal bool DrawCaptionImageAndText(DockablePaneBase pane)
		{
			if (pane == null)
				return false;

			// Captions draw their image and text unless the style is VC6. Under VC6 they draw only
			// for a floating dock area's caption.
			return (this.CaptionStyleResolved != CaptionStyle.VC6 || this.IsFloatingDockAreaCaption(pane));
		}

		//
		internal bool IsFloatingDockAreaCaption(DockablePaneBase pane)
		{
			if (pane is DockAreaPane && pane.DockAreaPane.DockedState == DockedState.Floating)
				return true;

			DockAreaPane dockArea = pane.DockAreaPane;
			if (dockArea == null)
				return false;

			if (dockArea.DockedState == DockedState.Docked)
				return false;

			// When a floating dock area shows its own caption, no child pane's caption stands in
			// for it.
			if (dockArea.SettingsResolved.ShowCaption == DefaultableBoolean.True)
				return false;

			if (dockArea.FirstVisiblePane == pane)
				return true;

			if (dockArea.ChildPaneStyle == ChildPaneStyle.TabGroup)
				return true;

			return false;
		}

		//
		internal ColorMap[] GetImageColorMapTable(object appearanceImage)
		{
			Color transparentColor = this.ImageTransparentColor;

			// The image list's transparent color overrides only when the appearance image is not
			// an Image object and the list defines a non-transparent color.
			if (this.ImageList != null &&
				this.ImageList.TransparentColor != Color.Transparent &&
				appearanceImage != null &&
				(appearanceImage is Image) == false)
				transparentColor = this.ImageList.TransparentColor;

			// Returns null when no color needs mapping. Otherwise it returns a single entry that
			// maps the chosen color to Transparent.
			if (transparentColor == Color.Transparent ||
				transparentColor == Color.Empty)
				return null;

			ColorMap colorMap = new ColorMap();
			colorMap.NewColor = Color.Transparent;
			colorMap.OldColor = transparentColor;

			ColorMap[] result = new ColorMap[1];
			result[0] = colorMap;

			return result;
		}

		//
		internal TabManagerBase GetOwningTabInfo(DockablePaneBase pane)
		{
			if (pane is DockableControlPane)
			{
				// We don't check for unpinned in this context. The pane will in the process of getting
				// unpinned when UnpinPane is called so the IsUnpinned check will fail. The isUnpinning
				// flag was designed such that if it's true, then even though the pane appears not to be
				// unpinned, we should still find the unpinned tab area the pane is in and return the 
				// flyout owner info.
				if (pane.IsUnpinned || this.isPinning || this.isUnpinning)
				{
					DockableControlPane controlPane = pane as DockableControlPane;

					if (controlPane != null && controlPane.DockedState == DockedState.Docked)
					{
						DockableGroupPane tabGroupPane = pane.Parent;

						foreach (UnpinnedTabArea unpinnedTabArea in this.UnpinnedTabAreas)
						{
							TabManagerBase tabGroup = unpinnedTabArea.TabGroups.TabInfoFromPane(tabGroupPane);
							if (tabGroup != null)
								return tabGroup;
						}
					}
				}
			}

			// Panes that are not unpinned, or are not found in an unpinned tab area, fall back to
			// the parent's tab info.
			if (pane.Parent != null)
				return pane.Parent.TabInfo;

			return null;
		}

		//
		internal bool ToggleMdiChildState(DockableControlPane pane, bool newState)
		{
			if (newState)
			{
				bool wasInUpdate = this.IsUpdating;
				if (!wasInUpdate)
					this.BeginUpdate();

				// A floating pane is docked first, so that the MDI setup starts from a docked
				// pane.
				if (pane.DockedState == DockedState.Floating)
					pane.Dock(true);

				SetupMdiChildPane(pane);

				if (!wasInUpdate)
					this.EndUpdate();

				return true;
			}

			// put it back in place
			MdiChildFormBase oldMdiChildForm = pane.Container.Parent as MdiChildFormBase;
			ReparentControl(pane.Container, pane.Parent.ContainingControl);

			if (pane.Container != null)
			{
				pane.Container.Dock = DockStyle.None;
				pane.Container.Visible = pane.IsVisible;
			}

			if (oldMdiChildForm != null)
			{
				this.MdiChildForms.Remove(oldMdiChildForm);
				// The MDI form is disposed only after the container has been moved out, so the
				// container is not disposed along with it.
				oldMdiChildForm.Dispose();
			}

			// The return value always equals newState.
			return false;
		}

		//
		internal void UpdateControlPaneVisibility(DockablePaneBase pane)
		{
			if (pane is DockableControlPane)
			{
				DockableControlPane controlPane = pane as DockableControlPane;

				if (controlPane.IsMdiChild)
					SetupMdiChildPane(controlPane);
				else
					controlPane.DirtyUIElement();

				return;
			}

			if (pane is DockableGroupPane)
			{
				foreach (DockablePaneBase childPane in ((DockableGroupPane)pane).Panes)
					UpdateControlPaneVisibility(childPane);
			}
		}

		//
		internal bool IsSplitterBarRequired(DockAreaPane dockArea)
		{
			// The fill pane never gets a splitter bar.
			if (this.IsFillPane(dockArea))
				return false;

			// Only non-floating panes should have splitter bars
			return (dockArea.DockedLocation != DockedLocation.Floating);
		}

		//
		internal bool IsFillPane(DockAreaPane dockArea)
		{
			return this.FillPane == dockArea;
		}

		//
		internal void VerifyFillPane(bool reset)
		{
			if (this.IsDisposing)
				return;
			
			// Passing reset=true forces the pass even when LayoutStyle is None. In that case
			// FillPane is null, so every docked area goes back to its edge dock style.
			if (!reset && this.LayoutStyle == DockAreaLayoutStyle.None)
				return;

			// get the current fill pane
			DockAreaPane fillPane = this.FillPane;

			// mark the fill change have been made
			bool forceRefresh = false;

			for (int i = this.DockAreas.Count - 1; i >= 0; i--)
			{
				DockStyle newDock = DockStyle.Fill;
				DockAreaPane dockArea = this.DockAreas[i];

				// get an appropriate DockStyle based on the docked state
				if (dockArea.DockedState != DockedState.Floating)
				{
					if (dockArea == fillPane)
						newDock = DockStyle.Fill;
					else
						newDock = DockAreaPane.DockedLocationToDockStyle(dockArea.DockedLocation);
						
					// apply the change to the docked state to the dock area
					if ( dockArea.Container != null &&
						!dockArea.Container.IsDisposed &&	
						!dockArea.Container.Disposing && 
						dockArea.Container.Dock != newDock)
					{
						forceRefresh = true;

						// remember the size of the dock area before it gets filled so that
						// it can be restored once the dock area no longer fills the host
						if (newDock == DockStyle.Fill && !this.InitializingComponent)
							dockArea.UnfilledSize = dockArea.Container.Size;

						dockArea.Container.Dock = newDock;
						// Once an area stops filling, it returns to the size it had before it
						// filled, and the saved size is then cleared.
						if ( newDock != DockStyle.Fill )
						{
							dockArea.Container.Size = dockArea.UnfilledSize;
							dockArea.ResetUnfilledSize();
						}
					}
				}
			}

			// if we have made a change to the fill panes, dirty the pane controls.
			// At the end of performing this sizing operation, the DockAreas collection changes
			// don't get reprocessed by layout, so we need to notify of a change...do it now!
			if (forceRefresh)
				this.InvalidatePaneControls(true, false, false);

		}

		#endregion // Internal Methods

		#region Private Methods

		#region Fill pane

		private DockAreaPane FillPane
		{
			get
			{
				if (this.LayoutStyle == DockAreaLayoutStyle.None)
					return null;

				// A host that is an MDI container, or that already holds a Fill-docked control of
				// its own, gets no fill pane.
				if (this.DoesHostControlHaveFilledControl)
					return null;

				// The fill pane is the last visible, non-floating dock area in collection order.
				for (int i = this.DockAreas.Count - 1; i >= 0; i--)
				{
					DockAreaPane dockArea = this.DockAreas[i];
					if (dockArea.DockedState != DockedState.Floating &&
						dockArea.IsVisible)
					{
						return dockArea;
					}
				}

				return null;
			}
		}
		//
		private bool DoesHostControlHaveFilledControl
		{
			get
			{
				if (this.HostControl == null)
					return false;
				if (this.HostControl is Form && ((Form)this.HostControl).IsMdiContainer)
					return true;
				foreach (Control ctrl in this.HostControl.Controls)
				{
					// The manager's own docking controls are skipped, so a dock area that
					// currently fills the host does not block itself.
					if (ctrl is DockControlBase)
						continue;
					
					if (ctrl.Dock == DockStyle.Fill)
						return true;
				}
				return false;
			}
		}
		#endregion // Fill pane

		//
		private void SetupMdiChildPane(DockableControlPane pane)
		{
			DockableWindow dockableWindow = pane.Container;
			// The container is recreated when it is missing or already disposed, and the new one
			// is wired to the pane in both directions.
			if (dockableWindow == null || dockableWindow.Disposing || dockableWindow.IsDisposed)
			{
				dockableWindow = CreateDockableWindow();
				dockableWindow.ControlPane = pane;
				pane.Container = dockableWindow;
			}

			dockableWindow.Enabled = this.Enabled;
			dockableWindow.Dock = DockStyle.Fill;
			MdiChildFormBase childForm = dockableWindow.Parent as MdiChildFormBase;
			// An existing MDI child form is reused. A new one is created and parented to the host
			// only when there is none.
			if (childForm == null)
			{
				childForm = this.CreateMdiChildForm(pane);
				childForm.MdiParent = this.HostControl as Form;
			}

			// The container goes into the form first, then the pane's control goes into the
			// container.
			this.ReparentControl(pane.Container, childForm);
			this.ReparentControl(pane.Control, pane.Container);

			pane.InitializePinnedState(true);

			bool visible = this.IsMdiChildVisible(childForm);

			dockableWindow.Visible = visible;
			childForm.Visible = visible;
		}

		//
		private void SetupPaneControl(DockablePaneBase pane)
		{
			DockAreaPane dockArea = pane.DockAreaPane;
	
			WindowDockingArea panel = this.CreateDockAreaContainer(dockArea);
			panel.SuspendLayout();

			// handle the unpinned and mdi chile by creating a container for them and adding them
			// to the manager proeprty
			if (pane is DockableControlPane)
			{
				DockableControlPane controlPane = (DockableControlPane)pane;
				// track all the control panes
				if (!this.ControlPanes.Contains(pane))
					this.ControlPanes.Add(controlPane);

				if (this.CanCreateMdiChildForms &&
					controlPane.IsMdiChild)
				{
					// In the designer, a hidden container is also parked under AutoHideControl
					// before the MDI setup runs.
					if (this.IsDesignMode || IsInheritedDesignComponent(this))
					{
						this.CreatePaneContainer(controlPane, panel);
						controlPane.Container.Visible = false;

						ReparentControl(controlPane.Container, this.AutoHideControl);
					}

					this.SetupMdiChildPane(controlPane);
				}
				else
				{
					this.CreatePaneContainer(controlPane, panel);

					// if a pane is unpinned then we should put them into the unpinned
					// area.
					if (pane.IsUnpinned)
					{
						UnpinnedTabArea tabArea = this.GetUnpinnedAreaForPane(controlPane);
						tabArea.AddUnpinnedPane(controlPane);

						// The autohide control is designed to parent all unpinned panes' container.
						ReparentControl(controlPane.Container, this.AutoHideControl);
					}
					else  // otherwise, just add them to the panel
					{
						ReparentControl(controlPane.Container, panel);
					}
				}
			}
			else if (pane is DockableGroupPane)
			{
				// If this is a pointless group pane (i.e. no child panes) then don't
				// create a container control for it
				if (((DockableGroupPane)pane).HasChildPanes())
				{
					foreach (DockablePaneBase childPane in ((DockableGroupPane)pane).Panes)
					{
						this.SetupPaneControl(childPane);
					}
				}
			}

			// The edge dock style is set after the children are built. VerifyFillPane may then
			// change it to Fill.
			panel.Dock = DockAreaPane.DockedLocationToDockStyle(dockArea.DockedLocation);
			
			// Attempt to reset the fill pane
			this.VerifyFillPane(false);

			panel.ResumeLayout(true);

			// InitializePane fires only for panes not yet initialized.
			if (!pane.IsInitialized)
			{
				this.OnInitializePane(new InitializePaneEventArgs(pane, pane.AutomaticallyGenerated));
			}
		}
		#endregion // Private Methods
	}

	#endregion // UltraDockManager

}
