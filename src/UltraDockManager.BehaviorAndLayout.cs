using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinDock.Serialization;
using Infragistics.Win.UltraWinDock.Design;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// A component that provides a DockingArea and Pane navigational user interface for positioning panes on a form.
    /// </summary>
    public partial class UltraDockManager : UltraComponentControlManagerBase,
                                    IUltraLicensedComponent,
                                    ISupportInitialize,
                                    ISerializable,
                                    IDeserializationCallback,
                                    Infragistics.Win.IImageListProvider
    {
        #region Public Properties

        #region HotTracking

        /// <summary>
        /// Gets/sets whether the tab bar pane elements will respond to the mouse pointer hovering over it.
        /// </summary>
        /// <remarks>
        /// <p class="body">If the FontStyle property has no bold style applied and is set to true the text will be bold when the mouse is hovers over the pane element.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraDockManager_P_HotTracking")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        public bool HotTracking
        {
            get
            {
                return this.hotTracking;
            }
            set
            {
                if (this.hotTracking == value)
                    return;

                // First set the flag to the passed in value.
                this.hotTracking = value;

                // Invalidate the hotTrackingPane so that the tab style can update accordingly.
                if (null != this.hotTrackingPane)
                {
                    UIElement element = this.hotTrackingPane.Element;

                    if (null != element)
                        element.Invalidate();
                }

                this.NotifyPropChange(PropertyIds.HotTracking);
            }
        }

        #endregion HotTracking

        #region DragWindowColor

        /// <summary>
        /// Gets/sets the color of the drag window whenever a user drags a ui element like a DockableControlPane.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_DragWindowColor")]
        [LocalizedCategory("LC_Appearance")]
        public Color DragWindowColor
        {
            get
            {
                return this.dragWindowColor;
            }

            set
            {
                if (this.dragWindowColor == value)
                    return;

                this.dragWindowColor = value;

                this.NotifyPropChange(PropertyIds.DragWindowColor);
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeDragWindowColor()
        {
            return this.dragWindowColor != UltraDockManager.DragWindowColorDefault;
        }

        /// <summary>
        /// Resets the property to the default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDragWindowColor()
        {
            this.DragWindowColor = DragWindowColorDefault;

        } //ResetDragWindowColor

        #endregion DragWindowColor

        #region DragWindowOpacity

        /// <summary>
        /// Gets/sets how opaque the drag window should be. The amount should be between 0.0 and 1.0 where 0 is all transparent and 1 is all opaque.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_DragWindowOpacity")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(DragWindowOpacityDefault)]
        public double DragWindowOpacity
        {
            get
            {
                return this.dragWindowOpacity;
            }
            set
            {
                if (this.dragWindowOpacity == value)
                    return;

                if (double.IsNaN(value) ||
                    double.NegativeInfinity == value ||
                    double.PositiveInfinity == value ||
                    value < 0 ||
                    value > 1)
                {
                    throw new ArgumentOutOfRangeException("value", value, Shared.SR.GetString("LE_V2_Exception_70"));
                }

                this.dragWindowOpacity = value;

                this.NotifyPropChange(PropertyIds.DragWindowOpacity);
            }
        }

        #endregion DragWindowOpacity

        #region CaptionButtonAlignment

        /// <summary>
        /// Determines which side of the pane caption bar the caption buttons (ie. minimize, maximize, close) should be positioned on.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_CaptionButtonAlignment")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(CaptionButtonAlignment.Far)]
        public CaptionButtonAlignment CaptionButtonAlignment
        {
            get
            {
                return this.captionButtonAlignment;
            }
            set
            {
                if (this.captionButtonAlignment == value)
                    return;

                if (false == Enum.IsDefined(typeof(CaptionButtonAlignment), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(CaptionButtonAlignment));

                this.captionButtonAlignment = value;

                this.InvalidatePaneControls(true, false, true);

                this.NotifyPropChange(PropertyIds.CaptionButtonAlignment);
            }
        }

        #endregion CaptionButtonAlignment

        #region ShowDisabledButtons

        /// <summary>
        /// Determines whether the disabled buttons within the caption bar are visible.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowDisabledButtons")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        public bool ShowDisabledButtons
        {
            get
            {
                return this.showDisabledButtons;
            }
            set
            {
                if (this.showDisabledButtons == value)
                    return;

                this.showDisabledButtons = value;

                this.DirtyChildElements();

                this.NotifyPropChange(PropertyIds.ShowDisabledButtons);
            }
        }

        #endregion ShowDisabledButtons
        #region IsLayoutSuspended
        /// <summary>
        /// Returns true if this UltraDockManager is currently suspending its layout, positioing and sizing operations.
        /// </summary>
        [Browsable(false)]
        public bool IsLayoutSuspended { get { return layoutSuspended; } }

        #endregion //IsLayoutSuspended

        #region LastEnteredElement
        /// <summary>
        /// Returns the last entered UltraDockManager element.
        /// </summary>
        [Browsable(false)]
        public Infragistics.Win.UIElement LastEnteredElement { get { return lastEnteredElement; } }

        #endregion //LastEnteredElement

        #region AnimationSpeed

        /// <summary>
        /// Gets/sets the speed at which animations should occur.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_AnimationSpeed")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AnimationSpeed.StandardSpeed)]
        public AnimationSpeed AnimationSpeed
        {
            get
            {
                return this.animationSpeed;
            }
            set
            {
                if (this.animationSpeed == value)
                    return;

                if (false == Enum.IsDefined(typeof(AnimationSpeed), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(AnimationSpeed));

                this.animationSpeed = value;

                this.NotifyPropChange(PropertyIds.AnimationSpeed);
            }
        }

        #endregion AnimationSpeed

        #region AnimationEnabled

        /// <summary>
        /// Gets/sets whether the animations should occur.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_AnimationEnabled")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        public bool AnimationEnabled
        {
            get
            {
                return this.animationEnabled;
            }
            set
            {
                if (this.animationEnabled == value)
                    return;

                this.animationEnabled = value;

                this.NotifyPropChange(PropertyIds.AnimationEnabled);
            }
        }

        #endregion AnimationEnabled

        #region WindowStyle

        /// <summary>
        /// Determines the overall look of the ui element.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_WindowStyle")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(WindowStyle.VSNet)]
        public WindowStyle WindowStyle
        {
            get
            {
                return this.windowStyle;
            }
            set
            {
                if (this.windowStyle == value)
                    return;

                this.windowStyle = value;

                if (false == this.IsInitializing)
                {
                    this.InvalidatePaneControls(true, false, true);
                    this.DirtyTabManagers(Utilities.GetTabChangeType(PropertyIds.WindowStyle));
                }

                this.NotifyPropChange(PropertyIds.WindowStyle);
            }
        }

        #endregion WindowStyle

        #region CaptionStyle

        /// <summary>
        /// Determinines if the caption of dockable panes will be painted as VS.NET or VC6.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_CaptionStyle")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(CaptionStyle.Default)]
        public CaptionStyle CaptionStyle
        {
            get
            {
                return this.captionStyle;
            }
            set
            {
                if (this.captionStyle == value)
                    return;

                this.captionStyle = value;
                this.InvalidatePaneControls(true, false, true);

                NotifyPropChange(PropertyIds.CaptionStyle);
            }
        }

        /// <summary>
        /// Determinines if the caption of dockable panes will be painted as VS.NET or VC6.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CaptionStyle CaptionStyleResolved
        {
            get
            {
                if (CaptionStyle.Default != this.captionStyle)
                    return this.captionStyle;

                switch (this.WindowStyle)
                {
                    case WindowStyle.VC6:
                        return CaptionStyle.VC6;
                    case WindowStyle.Windows:
                        return CaptionStyle.Windows;
                }

                return CaptionStyle.VSNet;
            }
        }

        internal bool IsVCStyleCaption
        {
            get
            {
                return CaptionStyle.VC6 == this.CaptionStyleResolved;
            }
        }

        #endregion CaptionStyle

        #region ImageTransparentColor
        /// <summary>
        /// Indicates the color that will be represented by the 
        /// transparent pixels of the image when it gets drawn.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ImageTransparentColor")]
        [LocalizedCategory("LC_Appearance")]
        public Color ImageTransparentColor
        {
            get
            {
                return this.imageTransparentColor;
            }
            set
            {
                if (this.imageTransparentColor == value)
                    return;

                this.imageTransparentColor = value;

                // dirty all the children so they can update their images if necessary
                this.DirtyChildElements();
                this.NotifyPropChange(PropertyIds.ImageTransparentColor);
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeImageTransparentColor()
        {
            return this.ImageTransparentColor != Color.Transparent;
        }

        /// <summary>
        /// Resets the property to the default value.
        /// </summary>
        public void ResetImageTransparentColor()
        {
            this.ImageTransparentColor = Color.Transparent;
        }

        #endregion ImageTransparentColor

        #region AllowDrop

        /// <summary>
        /// Determines whether the control will allow other panes to be docked to it.
        /// </summary>
        /// <remarks>
        /// <p class="body">If this property is set to false the DockingArea will ignore the DockingIndicatorStyle and DockAreaIndicator properties and only display the drop shadow of the pane being dragged whenever a pane is dragged over it.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraDockManager_P_AllowDrop")]
        [LocalizedCategory("LC_DragDrop")]
        [DefaultValue(true)]
        public bool AllowDrop
        {
            get
            {
                return this.allowDrop;
            }
            set
            {
                if (this.allowDrop == value)
                    return;

                // First set the flag to the passed in value.
                this.allowDrop = value;

                this.InitializeAllowDrop(value);

                this.NotifyPropChange(PropertyIds.AllowDrop);
            }
        }

        #endregion AllowDrop

        #region CanCreateMdiChildForms

        /// <summary>
        /// Returns a boolean indicating whether this UltraDockManager wrote to a windows form that is an MDI parent form.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanCreateMdiChildForms
        {
            get
            {
                Control control = this.HostControl;

                return control is Form && ((Form)control).IsMdiContainer;
            }
        }
        #endregion CanCreateMdiChildForms

        #region Compress Unpinned Tabs

        /// <summary>
        /// Determines whether the tabs showing which panes are unpinned are compressed (ie. only large enough to show the icon assoicated with the panes).
        /// </summary>
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Determines whether the non-selected unpinned tabs should only be large enough to display its associated image.")]
        public bool CompressUnpinnedTabs
        {
            get
            {
                return this.compressUnpinnedTabs;
            }
            set
            {
                if (this.compressUnpinnedTabs == value)
                    return;

                this.compressUnpinnedTabs = value;

                if (!this.IsInitializing)
                {
                    this.DirtyUnpinnedTabManagers(Utilities.GetTabChangeType(PropertyIds.CompressUnpinnedTabs));

                    // These tabs have an automatic flyout that occurs whenever a user hovers over one of them.
                    // Don't allow this flyout to occur if the user has specified that these tabs should be compressed.
                    this.InvalidateUnpinnedTabAreas(true, true);
                }

                this.NotifyPropChange(PropertyIds.CompressUnpinnedTabs);
            }
        }

        #endregion Compress Unpinned Tabs

        #region Unpinned Tab Style
        /// <summary>
        /// The style of tabs used to represent the unpinned panes.
        /// </summary>
        [DefaultValue(Infragistics.Win.UltraWinTabs.TabStyle.Default)]
        [Category("Appearance")]
        [Description("The style of tabs used to represent the unpinned control panes.")]
        public Infragistics.Win.UltraWinTabs.TabStyle UnpinnedTabStyle
        {
            get
            {
                return this.unpinnedTabStyle;
            }
            set
            {
                if (this.unpinnedTabStyle == value)
                    return;

                if (!Enum.IsDefined(typeof(Infragistics.Win.UltraWinTabs.TabStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(Infragistics.Win.UltraWinTabs.TabStyle));

                this.unpinnedTabStyle = value;

                if (!this.IsInitializing)
                {
                    this.DirtyUnpinnedTabManagers(Utilities.GetTabChangeType(PropertyIds.UnpinnedTabStyle));

                    // These tabs have an automatic flyout that occurs whenever a user hovers over one of them.
                    // Don't allow this flyout to occur if the user has specified that these tabs should be compressed.
                    this.InvalidateUnpinnedTabAreas(true, true);
                }

                this.NotifyPropChange(PropertyIds.UnpinnedTabStyle);
            }
        }

        /// <summary>
        /// Returns the TabStyle to be used to show the unpinned tab items.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Infragistics.Win.UltraWinTabs.TabStyle UnpinnedTabStyleResolved
        {
            get
            {
                Infragistics.Win.UltraWinTabs.TabStyle tabStyle = this.unpinnedTabStyle;

                if (tabStyle == Infragistics.Win.UltraWinTabs.TabStyle.Default)
                    tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VSNetAlternate;

                return tabStyle;
            }
        }

        #endregion Unpinned Tab Style
        #region UnpinnedTabHoverAction
        /// <summary>
        /// Use this property to determine what actition occurs when the user hovers over the mouse over an unpinned tab. Defaults to <b>Flyout</b> (<see cref="Infragistics.Win.UltraWinDock.UnpinnedTabHoverAction"/>)
        /// </summary>
        [DefaultValue(UnpinnedTabHoverAction.Flyout)]
        [Category("Behavior")]
        [Description("The action that occurs when the mouse hovers over an unpinned tab")]
        public UnpinnedTabHoverAction UnpinnedTabHoverAction
        {
            get
            {
                return this.unpinnedTabHoverAction;
            }
            set
            {
                if (this.unpinnedTabHoverAction == value)
                    return;

                if (!Enum.IsDefined(typeof(UnpinnedTabHoverAction), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(UnpinnedTabHoverAction));

                this.unpinnedTabHoverAction = value;

                this.NotifyPropChange(PropertyIds.UnpinnedTabHoverAction);
            }
        }
        #endregion //UnpinnedTabHoverAction

        #region LayoutStyle
        /// <summary>
        /// Indicates the manner in which the DockAreaPane(s) will be positioned within the containing DockManager.
        /// </summary>
        [DefaultValue(DockAreaLayoutStyle.Standard)]
        [Description("")]
        [LocalizedCategory("LC_Layout")]
        public DockAreaLayoutStyle LayoutStyle
        {
            get
            {
                return layoutStyle;
            }

            set
            {
                if (layoutStyle != value)
                {
                    if (!Enum.IsDefined(typeof(DockAreaLayoutStyle), value))
                        throw new InvalidEnumArgumentException("value", (int)value, typeof(DockAreaLayoutStyle));

                    layoutStyle = value;

                    if (!IsInitializing)
                        this.VerifyFillPane(true);

                    this.NotifyPropChange(PropertyIds.LayoutStyle);
                }
            }
        }

        #endregion //LayoutStyle

        #endregion Public Properties

        #region Internal Propeties

        #region AreLayeredWindowsSupported

        /// <summary>
        /// Returns true the operating system supports layered windows.
        /// </summary>
        internal static bool AreLayeredWindowsSupported
        {
            get
            {
                return UltraDockManager.areLayeredWindowsSupported;
            }
        }

        #endregion AreLayeredWindowsSupported

        #region IsDesignMode

        /// <summary>
        /// Returns true if in the design-time environment.
        /// </summary>
        internal bool IsDesignMode
        {
            get
            {
                return this.DesignMode;
            }
        }

        #endregion IsDesignMode

        #region DragManager	

        /// <summary>
        /// A factory class for creating a strategy.
        /// </summary>
        internal DragManager DragManager
        {
            get
            {
                if (null == this.dragManager)
                    this.dragManager = new DragManager();

                return this.dragManager;
            }
        }

        #endregion DragManager	

        #region HideFloatingWindowsAtDesignTime

        /// <summary>
        /// Gets/sets whether the floating windows are visible at design time.
        /// </summary>
        internal bool HideFloatingWindowsAtDesignTime
        {
            get
            {
                return this.hideFloatingWindows;
            }
            set
            {
                if (!this.IsDesignMode)
                    return;

                if (this.hideFloatingWindows == value)
                    return;

                this.hideFloatingWindows = value;

                this.ResetFloatingWindowVisibility(!value);
            }
        }

        #endregion HideFloatingWindowsAtDesignTime

        #region IsLoadingFromStream

        /// <summary>
        /// Gets whether the UltraDockManager is loading itself from a data stream.
        /// </summary>
        internal bool IsLoadingFromStream
        {
            get
            {
                return this.isLoadingFromStream;
            }
        }

        #endregion IsLoadingFromStream

        #region SubObjectPropChangeHandler

        /// <summary>
        /// Responsible for notifying the manager whenever a sub object's prop is changed.
        /// </summary>
        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (null == this.subObjectPropChangeHandler)
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

                return this.subObjectPropChangeHandler;
            }
        }

        #endregion SubObjectPropChangeHandler

        #endregion Internal Propeties

        #region Public Methods

        #region LoadFromBinary

        /// <summary>
        /// Loads the UltraDockManager and all its children from a serialized binary stream. <seealso cref="SaveAsBinary"/>
        /// </summary>
        public void LoadFromBinary(Stream stream)
        {
            this.Load(stream, false);
        }

        #endregion LoadFromBinary

        #region LoadFromXML

        /// <summary>
        /// Loads the UltraDockManager and all its children from a serialized xml stream. <seealso cref="SaveAsXML"/>
        /// </summary>
        public void LoadFromXML(Stream stream)
        {
            this.Load(stream, true);
        }

        #endregion LoadFromXML

        #region Load

        /// <summary>
        /// Loads the UltraDockManager and all its children from a serialized binary or xml stream.
        /// </summary>
        private void Load(Stream stream, bool xml)
        {
            if (null == stream)
                throw new ArgumentNullException("stream");

            // Immediately close the Flyout Pane if it is open.
            if (null != this.AutoHideControl && null != this.AutoHideControl.FlyoutPane)
                this.AutoHideControl.HideFlyoutPane(false);

            // This will make sure we don't rely on a stale cache.
            this.IncrementPanesCollectionVersion();

            IFormatter formatter = this.GetFormatter(xml);

            // Bind the Assembly objects here.
            formatter.Binder = new Serialization.Binder();

            // Deserialize the stream into an UltraDockManager.
            UltraDockManager deserializedDockManager = formatter.Deserialize(stream) as UltraDockManager;
            if (null == deserializedDockManager)
                throw new SerializationException("The stream does not hold a saved layout.");

            this.isLoadingFromStream = true;

            try
            {
                // Transfer all the references and layout the controls accordingly.
                this.InitializeFrom(deserializedDockManager);

                if (null != this.HostControl)
                {
                    this.InvalidateAutoHideControl(true, false);
                    this.InvalidateUnpinnedTabAreas(true, false);
                    this.InvalidatePaneControls(true, false, true);
                }

                this.VerifyFillPane(true);

                this.CheckDragDropAllowed();
            }
            finally
            {
                this.isLoadingFromStream = false;

                this.NotifyDesignEnvironmentOfChange();
            }
        }

        #endregion Load

        #region GetFormatter

        /// <summary>
        /// Returns a formatter to use in the serialization / deserialization.
        /// </summary>
        /// <returns>A formatter.</returns>
        private IFormatter GetFormatter(bool xml)
        {

            if (xml)
            {
                SoapFormatter soapFormatter = new SoapFormatter();
                soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

                return soapFormatter;
            }

            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

            return binaryFormatter;
        }

        #endregion GetFormatter

        #region InitializeFrom

        /// <summary>
        /// Copies all the package information from the passed in docking manager.
        /// </summary>
        protected virtual void InitializeFrom(UltraDockManager source)
        {
            this.UninitializeComponent();

            this.initializing = true;

            #region Appearances

            if (null != this.appearances)
                this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            this.appearances = source.appearances;

            if (null != this.appearances)
            {
                this.appearances.Initialize(this);
                this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            #endregion Appearances

            #region ControlPanes

            if (null != this.controlPanes)
                this.controlPanes.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            this.controlPanes = source.controlPanes;

            if (null != this.controlPanes)
                this.controlPanes.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            #endregion ControlPanes

            #region DefaultPaneSettings

            if (this.ShouldSerializeDefaultPaneSettings() || source.ShouldSerializeDefaultPaneSettings())
                this.DefaultPaneSettings.InitializeFrom(source.defaultPaneSettings);

            #endregion DefaultPaneSettings

            #region DefaultGroupSettings

            if (this.ShouldSerializeDefaultGroupSettings() || source.ShouldSerializeDefaultGroupSettings())
                this.DefaultGroupSettings.InitializeFrom(source.defaultGroupSettings);

            #endregion DefaultGroupSettings

            #region DockAreas

            if (null != this.dockAreas)
                this.dockAreas.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            this.dockAreas = source.dockAreas;

            if (null != this.dockAreas)
                this.dockAreas.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            #endregion DockAreas

            #region SplitterBarAppearance

            if (null != this.splitterBarAppearanceHolder)
                this.splitterBarAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            this.splitterBarAppearanceHolder = source.splitterBarAppearanceHolder;

            if (null != this.splitterBarAppearanceHolder)
                this.splitterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            #endregion SplitterBarAppearance

            #region UnpinnedTabAreaAppearance

            if (null != this.unpinnedTabAreaAppearanceHolder)
                this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            this.unpinnedTabAreaAppearanceHolder = source.unpinnedTabAreaAppearanceHolder;

            if (null != this.unpinnedTabAreaAppearanceHolder)
                this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            #endregion UnpinnedTabAreaAppearance

            #region Non Subobject Properties

            this.autoHideDelay = source.autoHideDelay;
            this.borderStyleSplitterBars = source.borderStyleSplitterBars;
            this.borderStyleUnpinnedTabArea = source.borderStyleUnpinnedTabArea;
            this.dragWindowStyle = source.dragWindowStyle;
            this.imageSizeCaption = source.imageSizeCaption;
            this.imageSizeTab = source.imageSizeTab;
            this.scaleImages = source.scaleImages;
            this.showPinButton = source.showPinButton;
            this.showCloseButton = source.showCloseButton;
            this.showMaximizeButton = source.showMaximizeButton;
            this.showMinimizeButton = source.showMinimizeButton;
            this.showFloatingWindows = source.showFloatingWindows;
            this.showToolTips = source.showToolTips;
            this.showUnpinnedTabAreas = source.showUnpinnedTabAreas;
            this.splitterBarWidth = source.splitterBarWidth;
            this.useDefaultContextMenus = source.useDefaultContextMenus;
            this.captionButtonStyle = source.captionButtonStyle;
            this.hotTracking = source.hotTracking;
            this.dragWindowColor = source.dragWindowColor;
            this.dragWindowOpacity = source.dragWindowOpacity;
            this.captionButtonAlignment = source.captionButtonAlignment;
            this.showDisabledButtons = source.showDisabledButtons;
            this.animationEnabled = source.animationEnabled;
            this.animationSpeed = source.animationSpeed;
            this.windowStyle = source.windowStyle;
            this.captionStyle = source.captionStyle;
            this.imageTransparentColor = source.imageTransparentColor;
            this.allowDrop = source.allowDrop;

            bool initializing = this.initializing;
            this.initializing = true; // Prevent possible property changes from being displayed.
            this.SupportThemes = source.SupportThemes;
            this.AlphaBlendMode = source.AlphaBlendMode;
            this.FlatMode = source.FlatMode;
            this.Cursor = source.Cursor;
            this.compressUnpinnedTabs = source.compressUnpinnedTabs;
            this.unpinnedTabStyle = source.unpinnedTabStyle;
            this.unpinnedTabHoverAction = source.unpinnedTabHoverAction;
            this.layoutStyle = source.layoutStyle;
            this.initializing = initializing;

            #endregion Non Subobject Properties

            this.InitializeComponent();
        }

        #endregion InitializeFrom

        #region SaveAsBinary

        /// <summary>
        /// Serializes the UltraDockManager and all its children into a stream in the binary format. <seealso cref="LoadFromBinary"/>
        /// </summary>
        /// <param name="stream"></param>
        public void SaveAsBinary(Stream stream)
        {
            this.Save(stream, false);
        }
        #endregion SaveAsBinary

        #region Save

        /// <summary>
        /// Serializes the UltraDockManager and all its children into a stream in either the binary or xml format.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="xml"></param>
        private void Save(Stream stream, bool xml)
        {
            if (null == stream)
                throw new ArgumentNullException(Shared.SR.GetString("LE_V2_Exception_44"));

            IFormatter formatter = this.GetFormatter(xml);

            formatter.Serialize(stream, this);
        }

        #endregion Save

        #region SaveAsXML

        /// <summary>
        /// Serializes the UltraDockManager and all its children into a stream in the xml format. <seealso cref="LoadFromXML"/>
        /// </summary>
        /// <param name="stream"></param>
        public void SaveAsXML(Stream stream)
        {
            this.Save(stream, true);
        }

        #endregion SaveAsXML

        #region PaneFromControl

        /// <summary>
        /// Returns the DockableControlPane instance that embodies the specified the instance passed in.
        /// </summary>
        /// <param name="control">The control for which the corresponding DockableControlPane is required.</param>
        /// <returns>The corresponding DockableControlPane instance or a null if there is no reference found.</returns>
        public DockableControlPane PaneFromControl(Control control)
        {
            foreach (DockableControlPane pane in this.ControlPanes)
            {
                if (pane.Control == control)
                    return pane;
            }

            return null;
        }

        #endregion PaneFromControl

        #region PaneFromKey

        /// <summary>
        /// Returns the pane with the specified key or null if one could not be found.
        /// </summary>
        /// <param name="key">A string with which to search.</param>
        /// <returns>Returns a DockablePaneBase instance.</returns>
        public DockablePaneBase PaneFromKey(string key)
        {
            return this.FindPaneWithCriteria(key, new DoesPaneMeetCriteria(this.DoesPaneKeyMatch));
        }

        #endregion PaneFromKey

        #region PaneFromPosition

        /// <summary>
        /// Returns the DockablePaneBase instance that embodies the specified the position passed in.
        /// </summary>
        /// <param name="x">The horizontal position, in screen coordinates, to hit-test.</param>
        /// <param name="y">The vertical position, in screen coordinates, to hit-test.</param>
        /// <param name="ignoreFloatingWindows">A flag indicating whether hit-testing is restricted to just standard windows.</param>
        /// <returns>The corresponding DockablePaneBase instance or a null if there is no reference found.</returns>
        public DockablePaneBase PaneFromPosition(int x, int y, bool ignoreFloatingWindows)
        {
            return this.PaneFromPosition(new Point(x, y), ignoreFloatingWindows);
        }

        /// <summary>
        /// Returns the DockablePaneBase instance that embodies the specified the position passed in.
        /// </summary>
        /// <param name="pt">The Point structure, in screen coordinates, to hit-test.</param>
        /// <param name="ignoreFloatingWindows">A flag indicating whether hit-testing is restricted to just standard windows.</param>
        /// <returns>The corresponding DockablePaneBase instance or a null if there is no reference found.</returns>
        public DockablePaneBase PaneFromPosition(Point pt, bool ignoreFloatingWindows)
        {
            return this.PaneFromPosition(pt, ignoreFloatingWindows, false, false);
        }

        /// <summary>
        /// Returns the DockablePaneBase instance that embodies the specified the position passed in.
        /// </summary>
        /// <param name="pt">The Point structure, in screen coordinates, to hit-test.</param>
        /// <param name="ignoreFloatingWindows">A flag indicating whether hit-testing is restricted to just standard windows.</param>
        /// <param name="ignoreControlPane">A flag indicating whether to return the pane or its contained control pane.</param>
        /// <param name="ignoreAutoHideControl">A flag indicating whether hit-testing is restricted to just standard windows and floating windows.</param>
        /// <returns>The corresponding DockablePaneBase instance or a null if there is no reference found.</returns>
        internal DockablePaneBase PaneFromPosition(Point pt, bool ignoreFloatingWindows, bool ignoreControlPane, bool ignoreAutoHideControl)
        {
            return this.PaneFromPosition(pt, ignoreFloatingWindows, ignoreControlPane, ignoreAutoHideControl, null);
        }

        /// <summary>
        /// Returns the DockablePaneBase instance that embodies the specified the position passed in.
        /// </summary>
        /// <param name="pt">The Point structure, in screen coordinates, to hit-test.</param>
        /// <param name="ignoreFloatingWindows">A flag indicating whether hit-testing is restricted to just standard windows.</param>
        /// <param name="ignoreControlPane">A flag indicating whether to return the pane or its contained control pane.</param>
        /// <param name="ignoreAutoHideControl">A flag indicating whether hit-testing is restricted to just standard windows and floating windows.</param>
        /// <param name="dockingAreaToIgnore">A docking area control whose associated pane is not to be included in the hit-testing.</param>
        /// <returns>The corresponding DockablePaneBase instance or a null if there is no reference found.</returns>
        internal DockablePaneBase PaneFromPosition(Point pt, bool ignoreFloatingWindows, bool ignoreControlPane, bool ignoreAutoHideControl, WindowDockingArea dockingAreaToIgnore)
        {
            if (!ignoreFloatingWindows)
            {
                foreach (FloatingWindowContainer floatingWindow in this.FloatingWindows)
                {
                    WindowDockingArea floatingDockingArea = floatingWindow.DockingArea;

                    if (floatingDockingArea != dockingAreaToIgnore)
                    {
                        Rectangle bounds = floatingDockingArea.RectangleToScreen(floatingDockingArea.ClientRectangle);

                        if (floatingWindow.Visible && bounds.Contains(pt))
                            return this.PaneFromPosition(pt, floatingDockingArea, ignoreControlPane);
                    }

                }
            }

            if (!ignoreAutoHideControl && null != this.AutoHideControl && this.AutoHideControl.Visible)
            {
                DockableControlPane flyoutDockableControlPane = this.AutoHideControl.FlyoutPane;

                if (null != flyoutDockableControlPane)
                {
                    Rectangle bounds = flyoutDockableControlPane.Container.RectangleToScreen(flyoutDockableControlPane.Container.DisplayRectangle);

                    if (bounds.Contains(pt))
                        return flyoutDockableControlPane;
                }
            }

            foreach (WindowDockingArea windowDockingArea in this.WindowDockingAreas)
            {
                if (windowDockingArea.Visible && DockedState.None != windowDockingArea.DockAreaPane.DockedState && windowDockingArea != dockingAreaToIgnore)
                {
                    Rectangle bounds = windowDockingArea.RectangleToScreen(windowDockingArea.ClientRectangle);

                    if (bounds.Contains(pt))
                        return this.PaneFromPosition(pt, windowDockingArea, ignoreControlPane);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the UltraDockableWindowPane that embodies the specified the position passed in.
        /// </summary>
        /// <param name="pt">The Point structure, in screen coordinates, to hit-test.</param>
        /// <param name="container">The parent control object to perform hit-testing in.</param>
        /// <param name="ignoreChildControls">Flag inidicating whether to hit-test against field controls.</param>
        /// <returns>The UltraDockableWindowPane that embodies the specified the position or null if one could not be found.</returns>
        private DockablePaneBase PaneFromPosition(Point pt, Control container, bool ignoreChildControls)
        {
            if (null == container || container.IsDisposed || container.Disposing)
                return null;

            Point containerPt = container.PointToClient(pt);

            if (!ignoreChildControls)
            {
                Control control = container.GetChildAtPoint(containerPt);

                if (control is DockableWindow)
                    return ((DockableWindow)control).ControlPane;
            }

            if (container is WindowDockingArea)
            {
                Infragistics.Win.ControlUIElementBase element = ((IUltraControlElement)container).MainUIElement;

                if (null != element)
                {
                    UIElement childUIElement = element.ElementFromPoint(containerPt, false);

                    if (null != childUIElement)
                        return childUIElement.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;
                }
            }

            return null;
        }

        #endregion PaneFromPosition

        #region SuspendLayout

        /// <summary>
        /// Instructs the UltraDockManager to stop performing layout, sizing and positioning operations.
        /// </summary>
        /// <returns>A boolean indicating whether the layout was already suspended.</returns>
        public bool SuspendLayout()
        {
            if (this.isResuming)
                return false;

            bool wasLayoutSuspended = this.layoutSuspended;
            this.layoutSuspended = true;

            return wasLayoutSuspended;
        }

        #endregion //SuspendLayout

        #region ResumeLayout

        /// <summary>
        /// Instructs the UltraDockManager to resume layout, sizing and positioning operations.
        /// </summary>
        public void ResumeLayout()
        {
            if (!this.layoutSuspended || this.isResuming)
                return;

            this.layoutSuspended = false;

            this.isResuming = true;

            try
            {
                // Invalidates and updates the PanesCollection..
                this.IncrementPanesCollectionVersion();
                this.UpdatePanesCollection();

                this.RemoveUnreferencedDockAreas();

                foreach (DockAreaPane dockArea in this.DockAreas)
                    dockArea.ResumeLayout();
            }
            finally
            {
                this.isResuming = false;
            }
        }

        #endregion //ResumeLayout

        #region ShowAll

        /// <summary>
        /// Shows all child panes within the DockManager.
        /// </summary>
        public void ShowAll()
        {
            foreach (DockAreaPane pane in this.DockAreas)
                pane.ShowChildPanes();
        }

        /// <summary>
        /// Shows all the unpinned child panes within the DockManager.
        /// </summary>
        public void ShowAll(bool pinUnpinnedPanes)
        {
            foreach (DockAreaPane pane in this.DockAreas)
                pane.ShowChildPanes(pinUnpinnedPanes);
        }
        #endregion ShowAll

        #region HideAll

        /// <summary>
        /// Hides all child panes within the DockManager.
        /// </summary>
        public void HideAll()
        {
            foreach (DockAreaPane pane in this.DockAreas)
                pane.Close(true);
        }

        #endregion HideAll

        #region PinAll

        /// <summary>
        /// Pins all the unpinned child panes.
        /// </summary>
        public void PinAll()
        {
            foreach (DockAreaPane pane in this.DockAreas)
            {
                if (pane.DockedState != DockedState.None)
                    pane.Pin();
            }
        }

        #endregion PinAll

        #region UnpinAll

        /// <summary>
        /// Unpins all the pinned child panes.
        /// </summary>
        public void UnpinAll()
        {
            foreach (DockAreaPane pane in this.DockAreas)
            {
                if (pane.DockedState != DockedState.None)
                    pane.Unpin();
            }
        }

        #endregion UnpinAll

        #region ElementFromPoint

        /// <summary>
        /// Determines which UIElement that is embedded within the UltraDockManager is located at a certain location.
        /// </summary>
        public UIElement ElementFromPoint(Point pt)
        {
            this.elementFromPoint = null;

            this.ElementFromPoint(pt, new UltraDockManager.FindElementHandler(this.DefaultFindElement));

            return this.elementFromPoint;
        }

        /// <summary>
        /// Determines which UIElement that is embedded within the UltraDockManager is located at a certain location.
        /// </summary>
        internal void ElementFromPoint(Point pt, UltraDockManager.FindElementHandler handler)
        {
            foreach (FloatingWindowContainer floatingWindow in this.floatingWindows)
            {
                if (this.InvokeProcessElement(pt, handler, floatingWindow))
                    return;
            }

            if (null != this.AutoHideControl)
            {
                if (this.InvokeProcessElement(pt, handler, this.AutoHideControl))
                    return;
            }

            foreach (WindowDockingArea windowDockingArea in this.WindowDockingAreas)
            {
                if (DockedState.None != windowDockingArea.DockAreaPane.DockedState)
                {
                    if (this.InvokeProcessElement(pt, handler, windowDockingArea))
                        return;
                }
            }

            foreach (UnpinnedTabArea unpinnedTabArea in this.UnpinnedTabAreas)
            {
                if (this.InvokeProcessElement(pt, handler, unpinnedTabArea))
                    return;
            }
        }

        #endregion ElementFromPoint

        #endregion Public Methods
    }
}
