/*
 * Keeps the dock manager's hosted controls repainted, caches its panes by id, and supplies the
 * tooltip, context menu, mnemonic and drag-hover behavior for those controls. The invalidate
 * helpers walk the docking areas, floating windows, dockable windows, unpinned tab areas and
 * auto-hide control, optionally dirtying UI elements or resizing first. Pane lookups use a
 * dictionary that is rebuilt only when a version counter has moved since the last build; the
 * rebuild also clears parent references whose ids are no longer present. One lazily created
 * context menu is shared by every hosted control and refilled on each popup from the control and
 * element under the mouse. Each item carries a MenuItemInfo tag, and one click handler turns that
 * tag into a pane action.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using System.Collections.Specialized;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinDock.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

#endregion Using directives

namespace Infragistics.Win.UltraWinDock
{
    #region UltraDockManager Class

    /// <summary>
    /// UltraDockManager is a container that allows the boundary 
    /// of a form to be divided up so that it can hold windows of varying fixed sizes.
    /// </summary>
    public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider
    {
        #region Public Properties

        #region FlyoutPane

        /// <summary>
        /// Gets a reference to the pane currently flown
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DockableControlPane FlyoutPane
        {
            // Yields null when no auto-hide control exists; otherwise the flown-out pane comes
            // from that control.
            get
            {
                if (this.AutoHideControl == null)
                    return null;

                return this.AutoHideControl.FlyoutPane;
            }
        }
        #endregion // FlyoutPane

        #endregion //Public Properties

        #region Internal Methods

        #region InvalidateUIElements
        /// <summary>
        /// A null provider or a control with no main element is ignored. When dirtyChildElements is
        /// set, the element tree is rebuilt before the repaint. With recursive set, only direct
        /// child controls that are both IUltraControlElement and DockControlBase are visited, each
        /// with the same flags. Other controls nested inside, such as user content, are not walked.
        /// </summary>
        private void InvalidateUIElements(IUltraControlElement provider, bool dirtyChildElements, bool recursive, bool invalidateChildControls)
        {
            if (provider == null)
                return;

            ControlUIElementBase controlElement = provider.MainUIElement;
            if (controlElement == null)
                return;

            if (dirtyChildElements)
                controlElement.DirtyChildElements();

            controlElement.Control.Invalidate(invalidateChildControls);
            if (recursive)
            {
                foreach (Control control in controlElement.Control.Controls)
                {
                    if (control is IUltraControlElement && control is DockControlBase)
                        this.InvalidateUIElements(control as IUltraControlElement, dirtyChildElements, recursive, invalidateChildControls);
                }
            }
        }
        #endregion //InvalidateUIElements

        #region InvalidateAutoHideControl
        /// <summary>
        /// Syncing bounds first makes the invalidation cover the control's updated size; child
        /// controls are always invalidated, but there is no recursion.
        /// </summary>
        private void InvalidateAutoHideControl(bool dirtyChildElements, bool recalculateSize)
        {
            if (this.AutoHideControl == null)
                return;

            if (recalculateSize)
                this.AutoHideControl.SyncControlBounds();

            this.InvalidateUIElements(this.AutoHideControl, dirtyChildElements, false, true);
        }
        #endregion //InvalidateAutoHideControl

        #region InvalidateUnpinnedTabAreas
        /// <summary>
        /// Skipped entirely while the manager is initializing. When recalculateSize is set, every
        /// tab group in an area is marked dirty before the area is asked to update its size, and
        /// the area is then invalidated without its child controls.
        /// </summary>
        private void InvalidateUnpinnedTabAreas(bool dirtyChildElements, bool recalculateSize)
        {
            if (this.IsInitializing)
                return;

            foreach (UnpinnedTabArea tabArea in this.UnpinnedTabAreas)
            {
                if (recalculateSize)
                {
                    foreach (UnpinnedTabManager tabManager in tabArea.TabGroups)
                    {
                        tabManager.Dirty(true, false, true);
                    }

                    tabArea.UpdateSize();
                }

                this.InvalidateUIElements(tabArea, dirtyChildElements, false, false);
            }
        }
        #endregion //InvalidateUnpinnedTabAreas

        #region InvalidatePaneControls
        /// <summary>
        /// Does nothing while initializing. Docking areas and floating windows are always
        /// invalidated, and dockable windows only when includeDockableWindows is set. No call
        /// recurses, because each collection is walked directly.
        /// </summary>
        private void InvalidatePaneControls(bool dirtyChildElements, bool invalidateChildControls, bool includeDockableWindows)
        {
            if (this.IsInitializing)
                return;

            foreach (WindowDockingArea windowDockingArea in this.WindowDockingAreas)
            {
                this.InvalidateUIElements(windowDockingArea, dirtyChildElements, false, invalidateChildControls);
            }

            foreach (FloatingWindowContainer window in this.FloatingWindows)
            {
                this.InvalidateUIElements(window, dirtyChildElements, false, invalidateChildControls);
            }
            if (includeDockableWindows)
            {
                foreach (DockableWindow window in this.DockableWindows)
                {
                    this.InvalidateUIElements(window, dirtyChildElements, false, invalidateChildControls);
                }
            }
        }
        #endregion //InvalidatePaneControls

        #region IncrementPanesCollectionVersion
        /// <summary>
        /// The counter wraps from int.MaxValue to int.MinValue instead of overflowing, so
        /// 2147483647 becomes -2147483648. UpdatePanesCollection compares only for equality, so the
        /// wrap still counts as a change. Clearing the cache here leaves it empty until the next
        /// rebuild.
        /// </summary>
        private void IncrementPanesCollectionVersion()
        {
            if (this.panesCollectionVersion == int.MaxValue)
                this.panesCollectionVersion = int.MinValue;
            else
                this.panesCollectionVersion++;

            if (this.panesCollection != null)
                this.panesCollection.Clear();
        }
        #endregion //IncrementPanesCollectionVersion

        #region UpdatePanesCollection

        /// <summary>
        /// Lazy rebuild of the id-to-pane dictionary: nothing happens while unhooking or when the
        /// version already matches the last build. Dock areas and their nested panes are added
        /// first, then the control panes not yet present. A final pass drops parent references that
        /// point to ids missing from the dictionary.
        /// </summary>
        private void UpdatePanesCollection()
        {
            if (this.IsUnhooking == true)
                return;

            if (this.lastCheckedPanesCollectionVersion == this.panesCollectionVersion)
                return;

            // The version is recorded before rebuilding. An increment that happens during the
            // rebuild therefore still forces another rebuild on the next call.
            this.lastCheckedPanesCollectionVersion = this.panesCollectionVersion;

            // The second argument makes key comparison case-sensitive, and 10 is only the initial
            // size hint.
            if (this.panesCollection == null)
                this.panesCollection = new HybridDictionary(10, false);
            else
                this.panesCollection.Clear();

            // add the DockAreaPanes and all of their child panes (if any)
            if (this.dockAreas != null)
            {
                foreach (DockAreaPane pane in this.DockAreas)
                {
                    // Add throws on a key that is already present, so dock areas and their
                    // descendants must carry distinct ids. Control panes below are added only
                    // after a Contains check.
                    this.panesCollection.Add(pane.InternalIdString, pane);

                    if (pane.HasChildPanes())
                        this.AddChildPanes(pane);
                }
            }

            // now add the DockableControlPanes
            if (this.controlPanes != null)
            {
                foreach (DockableControlPane pane in this.controlPanes)
                {
                    if (!this.panesCollection.Contains(pane.InternalIdString))
                        this.panesCollection.Add(pane.InternalIdString, pane);
                }
            }

            // now after we have all of the panes, resolve all ids
            foreach (DictionaryEntry d in this.panesCollection)
            {
                // Every value in the dictionary was added as a pane, so this cast is not expected
                // to yield null.
                DockablePaneBase pane = d.Value as DockablePaneBase;

                // skip any parent areas (no need to set these since they will not exist
                // if we are here)
                if (pane is DockAreaPane)
                    continue;

                // only take care of panes that are tied to dock areas
                if (pane.DockAreaPane == null)
                    continue;

                // Docked panes are checked against their docked parent id. Any other state is
                // checked against the floating parent id.
                if (pane.DockedState == DockedState.Docked)
                {
                    // Guid.Empty means the pane has no docked parent to resolve. A non-empty id
                    // that is not in the dictionary has its parent reference cleared.
                    if (pane.ParentDockedId != Guid.Empty)
                    {
                        // now resolve the parent dock area
                        if (!this.panesCollection.Contains(pane.ParentDockedId.ToString()))
                            pane.SetParentDocked(null);
                    }
                }
                else
                {
                    // Same rule for the floating parent: an empty id is left alone, and an id that
                    // cannot be found clears the floating parent.
                    if (pane.ParentFloatingId != Guid.Empty)
                    {
                        // now resolve the floating dock area
                        if (!this.panesCollection.Contains(pane.ParentFloatingId.ToString()))
                            pane.SetParentFloating(null);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first walk that adds each pane and then the contents of any nested group. Like the
        /// dock areas, nested panes are added with Add, so a repeated id throws.
        /// </summary>
        private void AddChildPanes(DockableGroupPane group)
        {
            if (group == null)
                return;

            foreach (DockablePaneBase pane in group.Panes)
            {
                this.panesCollection.Add(pane.InternalIdString, pane);
                if (pane is DockableGroupPane)
                    AddChildPanes((DockableGroupPane)pane);
            }
        }
        #endregion //UpdatePanesCollection

        #region PanesCollectionVersion
        /// <summary>
        /// Read-only view of the counter that IncrementPanesCollectionVersion advances.
        /// </summary>
        private int PanesCollectionVersion
        {
            get { return this.panesCollectionVersion; }
        }
        #endregion //PanesCollectionVersion

        #region LastCheckedPanesCollectionVersion
        /// <summary>
        /// Read-only view of the version at which the dictionary was last rebuilt.
        /// </summary>
        private int LastCheckedPanesCollectionVersion
        {
            get { return this.lastCheckedPanesCollectionVersion; }
        }
        #endregion //LastCheckedPanesCollectionVersion

        #region ToolTip
        /// <summary>
        /// Created on first use with no initial or reshow delay and a 5000 ms auto-pop. HideToolTip
        /// disposes and nulls the field, so every ShowToolTip call ends up working with a freshly
        /// created instance.
        /// </summary>
        private System.Windows.Forms.ToolTip ToolTip
        {
            get
            {
                if (this.tooltip == null)
                {
                    this.tooltip = new System.Windows.Forms.ToolTip();
                    this.tooltip.AutoPopDelay = 5000;
                    this.tooltip.ReshowDelay = 0;
                    this.tooltip.InitialDelay = 0;
                }

                return this.tooltip;
            }
        }
        #endregion //ToolTip

        #region ShowUnpinnedToolTip
        /// <summary>
        /// Only unpinned panes qualify. The tooltip is attached to the unpinned tab area holding
        /// the pane, not to a pane control, and is shown even when that window is inactive.
        /// </summary>
        internal void ShowUnpinnedToolTip(DockableControlPane pane, string tooltip)
        {
            if (pane == null || pane.IsUnpinned == false)
                return;

            UnpinnedTabArea area = this.GetUnpinnedAreaForPane(pane);
            if (area == null)
                return;

            this.ShowToolTip(area, tooltip, true);
        }
        #endregion //ShowUnpinnedToolTip

        #region ShowToolTip

        /// <summary>
        /// A null element throws here, so the null branch of the conditional below is never taken.
        /// </summary>
        internal void ShowToolTip(UIElement element, string tooltip, bool showAlways)
        {
            if (element == null)
                throw new ArgumentNullException(SR.GetString("LE_V2_Exception_49"));

            this.ShowToolTip(element == null ? null : element.Control, tooltip, showAlways);
        }

        /// <summary>
        /// In design mode or for a null control this is a no-op. The current tooltip is hidden
        /// before ShowToolTips is checked, so with tooltips turned off any tooltip already showing
        /// is still removed.
        /// </summary>
        internal void ShowToolTip(System.Windows.Forms.Control control, string tooltip, bool showAlways)
        {
            if (this.IsDesignMode)
                return;

            if (control == null)
                return;

            this.HideToolTip();

            if (this.ShowToolTips == false)
                return;

            this.ToolTip.ShowAlways = showAlways;
            this.ToolTip.SetToolTip(control, tooltip);

            // We need to set the cursor position here to make the tooltip appear sooner.
            Cursor.Position = Cursor.Position;
        }
        #endregion //ShowToolTip

        #region HideToolTip
        /// <summary>
        /// Reading the ToolTip property creates an instance if none exists, which means the field
        /// is non-null by the time it is disposed. Nulling it makes the next access build a new
        /// one.
        /// </summary>
        internal void HideToolTip()
        {
            if (this.IsDesignMode)
                return;

            // I haven't found a way to hide the tooltip directly, since the UltraDockManager
            // has no access to the control whose tooltip is being shown.
            this.ToolTip.RemoveAll();
            this.tooltip.Dispose();
            this.tooltip = null;
        }
        #endregion //HideToolTip	
    
        #region ContextMenu
        /// <summary>
        /// One menu instance is shared by every control it is assigned to. The Popup handler is
        /// attached only once, when the menu is created.
        /// </summary>
        private IGContextMenu ContextMenu
        {
            get
            {
                if (this.contextMenu == null)
                {
                    this.contextMenu = new IGContextMenu();
                    this.contextMenu.Popup += new EventHandler(OnMenuPopup);
                }

                return this.contextMenu;
            }
        }
        #endregion //ContextMenu

        #region AddContextMenu
        /// <summary>
        /// Ignored in design mode and for a null control. Otherwise the shared menu replaces
        /// whatever menu the control had.
        /// </summary>
        private void AddContextMenu(Control control)
        {
            if (this.IsDesignMode)
                return;

            if (control == null)
                return;

            control.ContextMenu = this.ContextMenu;
        }
        #endregion //AddContextMenu	

        #region RemoveContextMenu
        /// <summary>
        /// Clears the control's menu only if it is the shared one, so a menu assigned by other code
        /// is left in place. Reading the property creates the shared menu if it does not exist yet.
        /// </summary>
        private void RemoveContextMenu(Control control)
        {
            if (this.IsDesignMode)
                return;

            if (control == null)
                return;

            if (control.ContextMenu == this.ContextMenu)
                control.ContextMenu = null;
        }
        #endregion //RemoveContextMenu

        #region InitializeContextMenu
        /// <summary>
        /// The useDefaultContextMenus flag decides between attaching and detaching the shared menu.
        /// </summary>
        private void InitializeContextMenu(Control control)
        {
            if (this.useDefaultContextMenus)
                this.AddContextMenu(control);
            else
                this.RemoveContextMenu(control);
        }
        #endregion //InitializeContextMenu	

        #region InitializeContextMenus
        /// <summary>
        /// Applies the flag to unpinned tab areas, dockable windows, window docking areas and MDI
        /// child forms; floating window containers are not touched here.
        /// </summary>
        private void InitializeContextMenus()
        {
            if (this.IsDesignMode)
                return;

            foreach (UnpinnedTabArea tabArea in this.UnpinnedTabAreas)
            {
                this.InitializeContextMenu(tabArea);
            }

            foreach (Control window in this.DockableWindows)
            {
                this.InitializeContextMenu(window);
            }

            foreach (WindowDockingArea windowArea in this.WindowDockingAreas)
            {
                this.InitializeContextMenu(windowArea);
            }

            foreach (MdiChildFormBase child in this.MdiChildForms)
            {
                this.InitializeContextMenu(child);
            }
        }
        #endregion //InitializeContextMenus

        #region MenuItemClickHandler
        /// <summary>
        /// Caches one delegate instance so every menu item built in OnMenuPopup is wired to the
        /// same OnMenuItemClick handler.
        /// </summary>
        private EventHandler MenuItemClickHandler
        {
            get
            {
                if (this.menuItemClickHandler == null)
                    this.menuItemClickHandler = new EventHandler(this.OnMenuItemClick);

                return this.menuItemClickHandler;
            }
        }
        #endregion //MenuItemClickHandler
    
        #region OnMenuItemClick
        /// <summary>
        /// The item's Tag must hold a MenuItemInfo naming the pane and the action. Any exception,
        /// from the cast or from the pane operation, is caught and discarded, so a failed action
        /// does not reach the menu's message loop.
        /// </summary>
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            IGMenuItem menuItem = sender as IGMenuItem;

            if (menuItem == null)
                return;

            try
            {
                MenuItemInfo info = (MenuItemInfo)menuItem.Tag;
                DockablePaneBase pane = info.pane;

                switch (info.action)
                {
                    case MenuItemAction.MdiChild:
                        {
                            DockableControlPane controlPane = pane as DockableControlPane;

                            // Toggles the current MDI state rather than setting it, so the same
                            // item moves a pane in either direction.
                            if (controlPane != null)
                                controlPane.IsMdiChild = !controlPane.IsMdiChild;

                            break;
                        }

                    case MenuItemAction.Activate:
                        {
                            DockableControlPane controlPane = pane as DockableControlPane;

                            // An unpinned control pane is flown out instead of activated. Any
                            // other pane, including a group, is activated.
                            if (controlPane != null && controlPane.IsUnpinned)
                                controlPane.Flyout(true, true);
                            else
                                pane.Activate();
                            break;
                        }

                    case MenuItemAction.AutoHide:
                        {
                            // Auto-hide goes through the same path as a click on the pane's pin
                            // button.
                            pane.ProcessButtonClick(PaneButton.Pin);
                            break;
                        }

                    case MenuItemAction.Float:
                        {
                            // The Floating item is checked exactly when the pane is floating, so
                            // clicking a checked item docks it and clicking an unchecked one
                            // floats it. The MDI-child menu never sets Checked, so its Floating
                            // item always floats.
                            if (menuItem.Checked)
                                pane.Dock(true);
                            else
                                pane.Float();
                            break;
                        }

                    case MenuItemAction.Hide:
                        {
                            // Hiding uses the same path as the pane's close button.
                            pane.ProcessButtonClick(PaneButton.Close);
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        #endregion //OnMenuItemClick
    
        #region OnMenuPopup
        /// <summary>
        /// The menu is rebuilt on every popup: it is cleared first, and a missing or disposed
        /// source control leaves it empty. MDI child forms get Hide, Floating and Dockable items.
        /// Unpinned tab areas get one Activate item per tab. Docking areas and dockable windows get
        /// items for the pane under the mouse.
        /// </summary>
        private void OnMenuPopup(object sender, EventArgs e)
        {
            // The mouse position is in screen coordinates. It is converted to client coordinates
            // later, once the source control is known not to be an MDI child form.
            Point pt = Control.MousePosition;
            Control sourceControl = this.ContextMenu.SourceControl;
            this.ContextMenu.MenuItems.Clear();

            if (sourceControl == null || sourceControl.IsDisposed)
                return;

            if (sourceControl is MdiChildFormBase)
            {
                // Unlike the docked-pane menu below, the Dockable item here is never checked and
                // is always enabled.
                DockableControlPane pane = ((MdiChildFormBase)sourceControl).Pane;

                IGMenuItem hideItem = new IGMenuItem();
                IGMenuItem floatItem = new IGMenuItem();
                IGMenuItem mdiChildItem = new IGMenuItem();

                hideItem.Text = SR.GetString("ContextMenuHide");
                floatItem.Text = SR.GetString("ContextMenuFloating");
                mdiChildItem.Text = SR.GetString("ContextMenuDockable");

                hideItem.Click += this.MenuItemClickHandler;
                floatItem.Click += this.MenuItemClickHandler;
                mdiChildItem.Click += this.MenuItemClickHandler;

                hideItem.Tag = new MenuItemInfo(pane, MenuItemAction.Hide);
                floatItem.Tag = new MenuItemInfo(pane, MenuItemAction.Float);
                mdiChildItem.Tag = new MenuItemInfo(pane, MenuItemAction.MdiChild);

                hideItem.Enabled = pane.IsButtonEnabled(PaneButton.Close);
                // Only an AllowFloating setting that resolves to True enables floating; Default
                // and False both leave the item disabled.
                floatItem.Enabled = pane.SettingsResolved.AllowFloating == DefaultableBoolean.True;

                this.ContextMenu.MenuItems.AddRange(new MenuItem[] 
                {
                    hideItem,
                    floatItem,
                    mdiChildItem
                });

                return;
            }

            pt = sourceControl.PointToClient(pt);

            bool isMouseOverControl = sourceControl.ClientRectangle.Contains(pt);
            // If the pointer is inside the client area and over a visible child control, the menu
            // stays empty, so no dock menu appears over hosted content.
            if (isMouseOverControl && sourceControl.GetChildAtPoint(pt, GetChildAtPointSkip.Invisible) != null)
                return;

            if (sourceControl is UnpinnedTabArea)
            {
                UnpinnedTabArea area = (UnpinnedTabArea)sourceControl;

                // Tabs from every group in the area are listed in order, so an area with two
                // groups of three tabs yields six items.
                foreach (TabManagerBase manager in area.TabGroups)
                {
                    foreach (ITabItem tab in manager.Tabs)
                    {
                        DockablePaneBase pane = tab as DockablePaneBase;

                        IGMenuItem mi = new IGMenuItem();
                        mi.Text = tab.Text;
                        mi.Tag = new MenuItemInfo(pane, MenuItemAction.Activate);

                        mi.Click += this.MenuItemClickHandler;
                        this.ContextMenu.MenuItems.Add(mi);
                    }
                }
            }
            else if (sourceControl is WindowDockingArea || sourceControl is DockableWindow)
            {
                UIElement element = ((IUltraControlElement)sourceControl).MainUIElement.ElementFromPoint(pt);
                if (element == null)
                    return;

                // A right-click on a splitter between panes produces no menu.
                if (element is PaneSplitterUIElementBase)
                    return;

                DockablePaneBase pane = element.GetContext(typeof(DockablePaneBase)) as DockablePaneBase;

                if (pane == null)
                    return;

                TabRowUIElement tabRow = element.GetAncestor(typeof(TabRowUIElement)) as TabRowUIElement;

                // On the tab row of a tabbed group, the element's context is the group. The menu
                // then targets the group's selected tab pane instead.
                if (tabRow != null && pane is DockableGroupPane)
                {
                    DockableGroupPane group = (DockableGroupPane)pane;
                    pane = group.SelectedTabPane;
                }

                IGMenuItem hideItem = new IGMenuItem();
                IGMenuItem floatItem = new IGMenuItem();
                IGMenuItem autoHideItem = null;

                // Captured once because it drives the Floating item's enabled and checked state
                // and whether an Auto Hide item is offered.
                bool floating = pane.DockedState == DockedState.Floating;

                hideItem.Text = SR.GetString("ContextMenuHide");
                floatItem.Text = SR.GetString("ContextMenuFloating");

                hideItem.Click += this.MenuItemClickHandler;
                floatItem.Click += this.MenuItemClickHandler;

                hideItem.Tag = new MenuItemInfo(pane, MenuItemAction.Hide);
                floatItem.Tag = new MenuItemInfo(pane, MenuItemAction.Float);

                // Offered only for control panes when the manager can create MDI child forms.
                // Because it is added before the other items, it appears first in the menu.
                if (this.CanCreateMdiChildForms && pane is DockableControlPane)
                {
                    IGMenuItem mdiChildItem = new IGMenuItem();

                    mdiChildItem.Text = SR.GetString("ContextMenuDockable");

                    mdiChildItem.Click += this.MenuItemClickHandler;
                    mdiChildItem.Tag = new MenuItemInfo(pane, MenuItemAction.MdiChild);
                    mdiChildItem.Checked = true;

                    if (pane.IsUnpinned)
                        mdiChildItem.Enabled = false;

                    this.ContextMenu.MenuItems.Add(mdiChildItem);
                }

                // An unpinned pane cannot be hidden or floated from this menu. A floating pane
                // keeps the Floating item at MenuItem's default of enabled, so it can always be
                // docked back.
                if (pane.IsUnpinned)
                {
                    hideItem.Enabled = false;
                    floatItem.Enabled = false;
                }
                else
                {
                    hideItem.Enabled = pane.IsButtonEnabled(PaneButton.Close);
                    if (!floating)
                        floatItem.Enabled = pane.SettingsResolved.AllowFloating == DefaultableBoolean.True;
                }

                floatItem.Checked = floating;

                // Auto Hide is offered only for docked panes and only when pin buttons are shown.
                // It is checked when the pane is already unpinned.
                if (!floating && this.ShowPinButton)
                {
                    autoHideItem = new IGMenuItem();
                    autoHideItem.Text = SR.GetString("ContextMenuAutoHide");

                    autoHideItem.Click += this.MenuItemClickHandler;
                    autoHideItem.Tag = new MenuItemInfo(pane, MenuItemAction.AutoHide);
                    autoHideItem.Checked = pane.IsUnpinned;
                    autoHideItem.Enabled = pane.IsButtonEnabled(PaneButton.Pin);

                    this.ContextMenu.MenuItems.AddRange(new MenuItem[] 
                    { 
                        hideItem, 
                        floatItem, 
                        autoHideItem 
                    });
                }
                else
                    this.ContextMenu.MenuItems.AddRange(new MenuItem[] { hideItem, floatItem });
            }
        }
        #endregion //OnMenuPopup

        #region OnPropertyChanged

        /// <summary>
        /// Notifications are suppressed during design-time initialization, while disposing and
        /// while loading from a stream; in every other case they go to the base class.
        /// </summary>
        protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
        {
            if (this.IsDesignMode && this.initializingComponent)
                return;

            if (this.IsDisposing)
                return;

            if (this.isLoadingFromStream)
                return;

            base.OnPropertyChanged(e);
        }

        #endregion //OnPropertyChanged

        #region RectangleToScreen
        /// <summary>
        /// Converts from the host control's client coordinates. Without a host the rectangle comes
        /// back unchanged.
        /// </summary>
        internal Rectangle RectangleToScreen(Rectangle rect)
        {
            if (this.HostControl == null)
                return rect;

            return this.HostControl.RectangleToScreen(rect);
        }
        #endregion //RectangleToScreen	

        #region RectangleToClient
        /// <summary>
        /// Inverse of RectangleToScreen; without a host control the rectangle is likewise returned
        /// unchanged.
        /// </summary>
        internal Rectangle RectangleToClient(Rectangle rect)
        {
            if (this.HostControl == null)
                return rect;

            return this.HostControl.RectangleToClient(rect);
        }
        #endregion //RectangleToClient	
    
        #region LogEvent
        /// <summary>
        /// Because of the Conditional attribute, calls to this method and the evaluation of their
        /// arguments are removed unless DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void LogEvent(string message)
        {
        }
        #endregion //LogEvent
    
        #endregion //Internal Methods

        #region Protected/Virtual methods

        #region ProcessMnemonic

        /// <summary>
        /// Fails fast for a null or hidden control, or when the manager is disabled or hidden. It
        /// then routes by control type. For the auto-hide control, the first unpinned control pane
        /// in ControlPanes order whose mnemonic matches handles the key. Dockable windows defer to
        /// their own pane, unpinned tab areas to the first matching tab, and docking areas to a
        /// search of their group. Unrecognized control types return false.
        /// </summary>
        protected internal virtual bool ProcessMnemonic(char charCode, Control control)
        {
            if (control == null || control.Visible == false)
                return false;

            if (this.Enabled == false || this.Visible == false)
                return false;

            if (control is AutoHideControl)
            {
                foreach (DockableControlPane pane in this.ControlPanes)
                {
                    if (pane.IsUnpinned == false)
                        continue;

                    // The matching pane's result is returned even when false, so later panes are
                    // not tried.
                    if (pane.IsMnemonic(charCode))
                        return pane.ProcessMnemonic(charCode);
                }
            }
            else if (control is DockableWindow)
            {
                DockableWindow window = (DockableWindow)control;
                DockablePaneBase pane = window.Pane;

                if (pane == null)
                    return false;

                return pane.ProcessMnemonic(charCode);
            }
            else if (control is UnpinnedTabArea)
            {
                UnpinnedTabArea area = (UnpinnedTabArea)control;
                foreach (UnpinnedTabManager manager in area.TabGroups)
                {
                    foreach (ITabItem tab in manager.Tabs)
                    {
                        DockablePaneBase pane = tab as DockablePaneBase;

                        if (pane != null && pane.IsMnemonic(charCode))
                            return pane.ProcessMnemonic(charCode);
                    }
                }
            }
            else if (control is WindowDockingArea)
            {
                WindowDockingArea window = (WindowDockingArea)control;
                return this.ProcessMnemonic(charCode, (DockableGroupPane)window.Pane);
            }

            return false;
        }

        /// <summary>
        /// Depth-first search: a nested group that reports true ends the search. Otherwise a child
        /// whose own mnemonic matches decides the result. If no child claims the key, the group
        /// itself is asked. For a group holding pane A with mnemonic x and subgroup H holding B
        /// with mnemonic y, pressing y skips A, recurses into H, and returns B's result.
        /// </summary>
        private bool ProcessMnemonic(char charCode, DockableGroupPane group)
        {
            if (group == null)
                return false;

            foreach (DockablePaneBase pane in group.Panes)
            {
                if (pane is DockableGroupPane && ProcessMnemonic(charCode, (DockableGroupPane)pane) == true)
                    return true;
                else if (pane.IsMnemonic(charCode))
                    return pane.ProcessMnemonic(charCode);
            }

            return group.ProcessMnemonic(charCode);
        }
        #endregion //ProcessMnemonic

        #region InitializeAllowDrop
        /// <summary>
        /// Has no effect before initialization completes or off a single-threaded apartment thread.
        /// Otherwise it applies the value to every unpinned tab area, docking area, dockable window
        /// and floating window, and to the auto-hide control when present.
        /// </summary>
        private void InitializeAllowDrop(bool value)
        {
            if (this.IsInitialized == false)
                return;

            if (this.CanSetAllowDrop == false)
                return;

            foreach (UnpinnedTabArea tabArea in this.UnpinnedTabAreas)
            {
                if (null != tabArea)
                    tabArea.AllowDrop = value;
            }

            foreach (WindowDockingArea windowArea in this.WindowDockingAreas)
            {
                windowArea.AllowDrop = value;
            }

            foreach (DockableWindow window in this.DockableWindows)
            {
                window.AllowDrop = value;
            }

            foreach (FloatingWindowContainer window in this.FloatingWindows)
            {
                window.AllowDrop = value;
            }

            if (null != this.AutoHideControl)
                this.AutoHideControl.AllowDrop = value;
        }
        #endregion //InitializeAllowDrop
    
        #region CanSetAllowDrop
        /// <summary>
        /// Windows Forms allows AllowDrop to be set only on an STA thread, because OLE
        /// drag-and-drop requires that apartment.
        /// </summary>
        private bool CanSetAllowDrop
        {

            get { return System.Threading.Thread.CurrentThread.ApartmentState == ApartmentState.STA; }
        }
        #endregion //CanSetAllowDrop

        #region ProcessDragDropAction
        /// <summary>
        /// DragLeave and DragDrop forget the remembered hover element. Every other action hit-tests
        /// the drag point over an unpinned tab area, docking area or dockable window. Hovering a
        /// tab or sliding-group element then brings that pane forward: unpinned control panes are
        /// flown out, and other panes become the selected tab.
        /// </summary>
        protected internal virtual void ProcessDragDropAction(DockControlBase control, DragEventArgs e, DragDropAction action)
        {
            switch (action)
            {
                case DragDropAction.DragLeave:
                case DragDropAction.DragDrop:
                    {
                        this.dragOverElement = null;

                        break;
                    }

                default:
                    {
                        // The `is` tests are also false for null, so a null control already
                        // returns here.
                        if (!(control is UnpinnedTabArea) && !(control is WindowDockingArea) && !(control is DockableWindow))
                            return;

                        if (control == null || control.IsDisposed || control.Disposing)
                            return;

                        IUltraControlElement element = control;
                        if (element == null || element.MainUIElement == null)
                            return;

                        ControlUIElementBase mainElement = element.MainUIElement;

                        // DragEventArgs supplies screen coordinates, which must be converted
                        // before hit-testing the main element.
                        Point pt = new Point(e.X, e.Y);
                        pt = control.PointToClient(pt);

                        UIElement uiElement = mainElement.ElementFromPoint(pt);

                        // Drag-over events repeat while the pointer rests, so the pane is brought
                        // forward only once per element entered.
                        if (uiElement == this.dragOverElement)
                            return;

                        // The element is recorded before the null check. Moving over empty space
                        // therefore resets it, and returning to the same tab triggers again.
                        this.dragOverElement = uiElement;

                        if (uiElement == null)
                            return;

                        // Only tab items, tab buttons and sliding-group elements react to a
                        // hovering drag; other parts of the control are ignored.
                        if (
                            uiElement.GetAncestor(typeof(TabItemButtonUIElement)) == null &&
                            uiElement.GetAncestor(typeof(TabItemUIElement)) == null &&
                            uiElement.GetAncestor(typeof(PaneSlidingGroupUIElement)) == null
                            )
                        { return; }

                        DockablePaneBase pane = uiElement.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;
                        if (pane == null)
                            return;

                        if (pane.IsUnpinned && pane is DockableControlPane)
                            this.ShowFlyoutPane((DockableControlPane)pane, false, true, DefaultableBoolean.False);
                        else
                            pane.IsSelectedTab = true;
                        break;
                    }
            }
        }
        #endregion //ProcessDragDropAction

        #region CreateMetricsFont
        /// <summary>
        /// Resolves the tab font for every tab in each of four states into one flat array, where
        /// tab t and state s sit at index t * 4 + s (tab 2, state 1 is index 9). Tabs that are not
        /// panes keep an empty AppearanceData. The host font is passed along with the array when
        /// building the largest font. Returns null when there is no host control.
        /// </summary>
        internal Font CreateMetricsFont(TabManagerBase tabManager)
        {
            if (this.HostControl == null)
                return null;

            int tabCount = tabManager.Tabs.Count;
            TabState[] tabStates = new TabState[] { TabState.Normal, TabState.Active | TabState.Selected, TabState.HotTracked, TabState.Active | TabState.Selected | TabState.HotTracked };
            int numTabStates = tabStates.Length;
            AppearanceData[] appDataList = new AppearanceData[tabCount * numTabStates];
            for (int t = 0; t < tabCount; t++)
            {
                DockablePaneBase pane = tabManager.Tabs[t] as DockablePaneBase;

                for (int s = 0; s < numTabStates; s++)
                {
                    int index = t * numTabStates + s;
                    appDataList[index] = new AppearanceData();

                    if (pane != null)
                    {
                        AppearancePropFlags requestFlags = AppearancePropFlags.FontData | AppearancePropFlags.FontSizeInPoints;

                        pane.SettingsResolved.ResolveTabAppearance(ref appDataList[index], ref requestFlags, tabStates[s], false);
                    }
                }
            }

            return Utilities.CreateLargestFont(appDataList, this.HostControl.Font);
        }
        #endregion //CreateMetricsFont

        #region DirtyTabManagers
        /// <summary>
        /// Dock areas are dirtied through their own tab info, with the second argument set to true,
        /// before the unpinned tab managers.
        /// </summary>
        private void DirtyTabManagers(Utilities.TabManagerChangeType changeType)
        {
            foreach (DockAreaPane pane in this.DockAreas)
            {
                pane.DirtyTabInfo(changeType, true);
            }

            this.DirtyUnpinnedTabManagers(changeType);
        }
        #endregion //DirtyTabManagers

        #region DirtyUnpinnedTabManagers
        /// <summary>
        /// A null area collection or null entries are skipped. Every tab group in the remaining
        /// areas is marked with the change type.
        /// </summary>
        private void DirtyUnpinnedTabManagers(Utilities.TabManagerChangeType changeType)
        {
            if (this.UnpinnedTabAreas == null)
            {
                return;
            }

            foreach (UnpinnedTabArea tabArea in this.UnpinnedTabAreas)
            {
                if (tabArea == null)
                {
                    continue;
                }

                foreach (UnpinnedTabManager manager in tabArea.TabGroups)
                {
                    manager.DirtyTabInfo(changeType);
                }
            }
        }
        #endregion //DirtyUnpinnedTabManagers

    #endregion //Protected/Virtual methods

        #region Events

        #region BeforeToggleDockState
        /// <summary>
        /// Occurs when the <see cref="DockableControlPane.DockedState"/> is about to be changed.
        /// </summary>
        [LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_UltraDockManager_E_BeforeToggleDockState")]
        public event CancelablePaneEventHandler BeforeToggleDockState
        {
            // Handlers are kept in the inherited Events list under a static key, so an event with
            // no subscribers needs no field; raising the event requires looking up the same key.
            add
            {
                this.Events.AddHandler(UltraDockManager.EventBeforeToggleDockState, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraDockManager.EventBeforeToggleDockState, value);
            }
        }
        #endregion //BeforeToggleDockState

        #region AfterToggleDockState
        /// <summary>
        /// Occurs after the <see cref="DockableControlPane.DockedState"/> is changed.
        /// </summary>
        [LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_UltraDockManager_E_AfterToggleDockState")]
        public event PaneEventHandler AfterToggleDockState
        {
            // Stored under its own key, separate from BeforeToggleDockState, so the before and
            // after handlers are kept apart.
            add
            {
                this.Events.AddHandler(UltraDockManager.EventAfterToggleDockState, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraDockManager.EventAfterToggleDockState, value);
            }
        }
        #endregion //AfterToggleDockState

        #region AfterDockChange
        /// <summary>
        /// Occurs after the <see cref="DockableControlPane.DockedState"/> or <see cref="DockAreaPane.DockedState"/> has been changed.
        /// </summary>
        [LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_MenuItemInfo_E_AfterDockChange")]
        public event PaneEventHandler AfterDockChange
        {
            // Same keyed storage as the toggle events, under a key reserved for dock changes.
            add
            {
                this.Events.AddHandler(UltraDockManager.EventAfterDockChange, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraDockManager.EventAfterDockChange, value);
            }
        }
        #endregion //AfterDockChange

        #region AfterPaneButtonClick
        /// <summary>
        /// Occurs after the Close, Widen, or Pin button is clicked and the action has been processed.
        /// </summary>
        /// <remarks>
        /// 	<p class="body">
        /// For information on what the event is used for refer to <see cref="UltraWinDock.PaneButtonEventHandler"/>.
        /// </p>
        /// </remarks>
        [LocalizedDescription("LD_MenuItemInfo_E_AfterPaneButtonClick")]
        [LocalizedCategory("LC_Behavior")]
        public event PaneButtonEventHandler AfterPaneButtonClick
        {
            // Handlers are added and removed under the pane-button key in the same Events list.
            add
            {
                this.Events.AddHandler(UltraDockManager.EventAfterPaneButtonClick, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraDockManager.EventAfterPaneButtonClick, value);
            }
        }
        #endregion //AfterPaneButtonClick

        #endregion //Events
    }
    #endregion //UltraDockManager Class
}
