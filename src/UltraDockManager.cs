/*
 * Holds the settings and runtime state of a component that manages dockable panes for a host form,
 * and can rebuild those settings from a serialization stream. The public constructors check a
 * license through LicenseManager and, when given a container, add the component to it. The
 * protected constructor skips both: it resets every member field to its default, then walks the
 * SerializationInfo entries and maps each entry name through a shared static table to a
 * PropertyIds value that picks the field to read. Appearances creates its collection on first read
 * and keeps the sub-object change handler attached to whichever collection is current. ActivePane
 * may refresh its field when read, and AutoHideDelay clamps what it is given before announcing the
 * change through NotifyPropChange.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Shared.Collections;
using Infragistics.Win.IGControls;
using tabsui = Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{

	/// <summary>
	/// Component that manages the dockable panes of a host form, including docked, floating and unpinned panes.
	/// </summary>
	[Serializable()]
	[ToolboxItemFilter( "System.Windows.Forms", ToolboxItemFilterType.Allow )]
	[Designer(typeof(Infragistics.Win.UltraWinDock.Design.UltraDockManagerDesigner), typeof(System.ComponentModel.Design.IDesigner))]
	
	[UltraPropertyPage( "Panes", typeof( Infragistics.Win.UltraWinDock.Design.DockablePanesPropertyPage ) )]

	
	[UltraLicense( "UltraDockManager" )]
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	[DesignerSerializer( typeof( Infragistics.Win.UltraWinDock.Design.DockManagerSerializer ),
		 typeof( System.ComponentModel.Design.Serialization.CodeDomSerializer ) )]
	[ToolboxBitmap( typeof( Infragistics.Win.UltraWinDock.UltraDockManager ) )]
	[PropertyTabAttribute( typeof( Infragistics.Win.UltraWinDock.Design.ControlPanePropertyTab ), PropertyTabScope.Document)]

	[DefaultProperty("DockAreas")]
	[DefaultEvent("BeforeDockChange")]
	public partial class UltraDockManager :
		Infragistics.Win.UltraComponentControlManagerBase,
		IUltraLicensedComponent,
		ISupportInitialize,
		ISerializable,
		IDeserializationCallback,
		IImageListProvider
	{
		#region Constant variables

		/// <summary>
		/// Default for AutoHideDelay. The property's DefaultValue attribute names this same
		/// constant, so the designer treats 500 as the unchanged value and does not write it out.
		/// </summary>
		private const int AutoHideDelayDefault = 500; 
		/// <summary>
		/// The border style fields are initialized to UIElementBorderStyle.Default, not to this
		/// constant or the next one, so these two values are not what a new instance holds.
		/// </summary>
		private const UIElementBorderStyle BorderStyleUnpinnedTabAreaDefault = UIElementBorderStyle.None;
		private const UIElementBorderStyle BorderStyleSplitterBarsDefault = UIElementBorderStyle.None;
		private const DragWindowStyle DragWindowStyleDefault = DragWindowStyle.Outline;
		private const ScaleImage ScaleImagesDefault = ScaleImage.OnlyWhenNeeded;
		private const bool ShowFloatingWindowsDefault = true;
		private const bool ShowPinButtonDefault = true;
		private const bool ShowCloseButtonDefault = true;
		private const bool ShowMaximizeButtonDefault = false;
		private const bool ShowMinimizeButtonDefault = false;
		private const bool ShowToolTipsDefault = true;
		private const int SplitterBarWidthDefault = 5;
		private const bool UseDefaultContextMenusDefault = true;
		private const bool HotTrackingDefault = true;
		/// <summary>
		/// Used as the starting value of dragWindowOpacity, both in its declaration and in the
		/// reset step of the deserializing constructor.
		/// </summary>
		private const double DragWindowOpacityDefault = 0.5; 
		private const CaptionButtonAlignment CaptionButtonAlignmentDefault = CaptionButtonAlignment.Far;
		private const bool ShowDisabledButtonsDefault = true; 
		private const AnimationSpeed AnimationSpeedDefault = AnimationSpeed.StandardSpeed;
		private const bool AnimationEnabledDefault = true;
		private const WindowStyle WindowStyleDefault = WindowStyle.VSNet;
		private const bool AllowDropDefault = true;
		private const bool CompressUnpinnedTabsDefault = true;
		private const UnpinnedTabHoverAction UnpinnedTabHoverActionDefault = UnpinnedTabHoverAction.Flyout;
		private const DockAreaLayoutStyle LayoutStyleDefault = DockAreaLayoutStyle.Standard;
		#endregion Constant variables

		#region Static variables

		/// <summary>
		/// These static readonly values are shared by every instance; imageSizeCaption and
		/// imageSizeTab both start from DefaultImageSize.
		/// </summary>
		private static readonly System.Drawing.Size DefaultImageSize;
		private static readonly System.Drawing.Size MinimumImageSize;
		private static readonly System.Drawing.Size DefaultResolvedImageSize;
		private static readonly System.Drawing.Color DragWindowColorDefault;
		private static readonly bool areLayeredWindowsSupported;
		private static readonly bool isXP;
		/// <summary>
		/// Internal rather than private, so other types in the assembly can read this 16 by 16 size
		/// directly.
		/// </summary>
		internal static readonly System.Drawing.Size DefaultImageSizeCaption = new System.Drawing.Size(16,16);

		/// <summary>
		/// Static object fields named after the component's events; as static readonly fields, each
		/// one is a single instance shared by every UltraDockManager.
		/// </summary>
		private static readonly object EventAfterDockChange;
		private static readonly object EventAfterPaneButtonClick;
		private static readonly object EventAfterSplitterDrag;
		private static readonly object EventBeforeDockChange;
		private static readonly object EventBeforeDockChangeStart;
		private static readonly object EventBeforePaneButtonClick;
		private static readonly object EventBeforeSplitterDrag;
		private static readonly object EventDoubleClickSplitterBar;
		private static readonly object EventInitializePane;
		private static readonly object EventPaneActivate;
		private static readonly object EventPaneDeactivate;
		private static readonly object EventBeforeToggleDockState;
		private static readonly object EventAfterToggleDockState;
		private static readonly object EventBeforeShowFlyout;
		private static readonly object EventAfterHideFlyout;

		/// <summary>
		/// Maps serialized entry names to PropertyIds values. It stays null until the first call of
		/// the deserializing constructor builds it, and every later deserialization reuses that
		/// same table.
		/// </summary>
		private static Hashtable hashPropIds;

		#endregion Static variables

		#region Member variables

		private DockEventManager eventManager = null;
		private ContainerControl hostControl = null;
		private AppearancesCollection appearances = null;
		private DockableControlPane activePane = null;
		private int autoHideDelay = AutoHideDelayDefault;
		private UIElementBorderStyle borderStyleUnpinnedTabArea = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleSplitterBars = UIElementBorderStyle.Default;
		private DockableControlPanesCollection controlPanes = null;
		private PaneSettings defaultPaneSettings = null;
		private GroupSettings defaultGroupSettings = null;
		private DragWindowStyle dragWindowStyle = DragWindowStyleDefault;
		private ImageList imageList = null;
		private Size imageSizeCaption = DefaultImageSize;
		private Size imageSizeTab = DefaultImageSize;
		private DockAreasCollection dockAreas = null;
		private ScaleImage scaleImages = ScaleImagesDefault;
		private bool showFloatingWindows = ShowFloatingWindowsDefault;
		private bool showPinButton = ShowPinButtonDefault;
		private bool showCloseButton = ShowCloseButtonDefault;
		private bool showMaximizeButton = ShowMaximizeButtonDefault;
		private bool showMinimizeButton = ShowMinimizeButtonDefault;
		private bool showToolTips = ShowToolTipsDefault;
		private AppearanceHolder splitterBarAppearanceHolder = null;
		private int splitterBarWidth = SplitterBarWidthDefault;
		private AppearanceHolder unpinnedTabAreaAppearanceHolder = null;
		private bool useDefaultContextMenus = UseDefaultContextMenusDefault;
		private DefaultableBoolean showUnpinnedTabAreas = DefaultableBoolean.Default;
		private UIElementButtonStyle captionButtonStyle = UIElementButtonStyle.Default;
		private bool hotTracking = HotTrackingDefault;
		private double dragWindowOpacity = DragWindowOpacityDefault;
		private Color dragWindowColor = DragWindowColorDefault;
		private DockablePaneBase hotTrackingPane = null;
		private HotTrackPaneArea hotTrackingArea = HotTrackPaneArea.None;
		private CaptionButtonAlignment captionButtonAlignment = CaptionButtonAlignmentDefault;
		private bool showDisabledButtons = ShowDisabledButtonsDefault;
		private bool layoutSuspended = false;
		private AnimationSpeed animationSpeed = AnimationSpeedDefault;
		private bool animationEnabled = AnimationEnabledDefault;
		private WindowStyle windowStyle = WindowStyleDefault;
		private CaptionStyle captionStyle = CaptionStyle.Default;
		private Color imageTransparentColor = Color.Transparent;
		private bool allowDrop = AllowDropDefault;
		private bool compressUnpinnedTabs = CompressUnpinnedTabsDefault;
		private tabsui.TabStyle unpinnedTabStyle = tabsui.TabStyle.Default;
		private UnpinnedTabHoverAction unpinnedTabHoverAction = UnpinnedTabHoverActionDefault;
		private DockAreaLayoutStyle layoutStyle = LayoutStyleDefault;
		/// <summary>
		/// Fixed array of four slots; the deserializing constructor replaces it with a fresh empty
		/// array of the same length.
		/// </summary>
		private UnpinnedTabArea[] tabAreas = new UnpinnedTabArea[4];
		private ArrayList unusedUnpinnedTabAreas = null;
		private AutoHideControl autoHideControl = null;
		private ArrayList windowDockingAreas = null;
		private ArrayList dockableWindows = null;
		private ArrayList floatingWindows = null;
		private ArrayList mdiChildForms = null;
		private ArrayList unusedDockableWindows = null;
		private ArrayList unusedWindowDockingAreas = null;
		private ArrayList unusedFloatingWindows = null;
		private Image[] paneButtonImages = null;
		private System.IO.Stream[] paneButtonImageStreams = null;
		private UltraLicense license = null;
		private IContainer container = null;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
		private bool initializing = false;
		/// <summary>
		/// This counter starts at Int32.MinValue + 1 and lastCheckedPanesCollectionVersion starts
		/// at Int32.MinValue, so the two differ until some code makes them equal.
		/// </summary>
		private int panesCollectionVersion = unchecked(Int32.MinValue + 1);
		private int lastCheckedPanesCollectionVersion = int.MinValue;
		private HybridDictionary panesCollection = null;
		private bool isDisposing = false;
		private ToolTip tooltip = null;
		private EventHandler formDeactivateHandler = null;
		private EventHandler formActivateHandler = null;
		private EventHandler formLoadHandler = null;
		private DragManager dragManager = null;
		private bool isHostFormActive = false;
		private Form hookedHostControlForm = null;
		private IGContextMenu contextMenu = null;
		private EventHandler menuItemClickHandler = null;
		private bool initializingComponent = false;
		private UIElement lastEnteredElement = null;
		private bool hideFloatingWindows = false;
		private UIElement dragOverElement = null;
		private bool isLoadingFromStream = false;
		private bool isUnpinning = false;
		private bool isPinning = false;
		private int hookHostControlFormCounter = 0;
		private bool isResuming = false;
		private UIElement elementFromPoint = null;
		private bool isUnhooking = false;
		private bool isCheckingActivePane = false;
		private ControlParentManager parentManager = null;
		private Form hookedHostFormParent = null;
		private bool initializingCollections = false;
		private bool loadingBaseClassSettings = false;
		private System.IO.MemoryStream msDockManager = null;
		private IAsyncResult checkDragDropInvoke = null;

		#endregion Member variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the UltraDockManager class.
		/// </summary>
		public UltraDockManager() : base()
		{
			// Only FileNotFoundException is swallowed, which leaves license null. Any other
			// exception, including the LicenseException that LicenseManager.Validate throws when
			// the license is not valid, is rethrown by the bare catch with its stack trace intact.
			try
			{
				// The as cast also leaves license null when Validate returns a license object that
				// is not an UltraLicense.
				this.license = LicenseManager.Validate(typeof(UltraDockManager), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Initializes a new instance of the UltraDockManager class.
		/// </summary>
		/// <param name="container">The System.ComponentModel.IContainer that the UltraDockManager will be added to.</param>
		public UltraDockManager(IContainer container) : this()
		{
			// this() has already run by this point, so the license check happens before the
			// component is added. A null container is accepted and simply skips the Add call.
			this.container = container;

			// Required for Windows.Forms Class Composition Designer support
			if (this.container != null)
			{
				this.container.Add(this);
			}
		}

		#endregion Constructors

		#region Serialization/Deserialization

		/// <summary>
		/// Initializes a new instance of the UltraDockManager class.
		/// </summary>
		/// <param name="info">The SerializationInfo.</param>
		/// <param name="context">The StreamingContext.</param>
		protected UltraDockManager(SerializationInfo info, StreamingContext context)
		{
			// The table is built only when no earlier deserialization has built it, so the 44 Add
			// calls below run once per process rather than once per instance.
			if ( hashPropIds == null )
			{
				// Capacity 88 with load factor 0.5 gives the 44 names below room to fit without
				// the table growing.
				Hashtable hashTable = new Hashtable(88, 0.5f);

				hashTable.Add("Appearances", PropertyIds.Appearances);
				hashTable.Add("AutoHideDelay", PropertyIds.AutoHideDelay);
				hashTable.Add("BorderStyleSplitterBars", PropertyIds.BorderStyleSplitterBars);
				hashTable.Add("BorderStyleUnpinnedTabArea", PropertyIds.BorderStyleUnpinnedTabArea);
				hashTable.Add("ControlPanes", PropertyIds.ControlPanes);
				hashTable.Add("DefaultGroupSettings", PropertyIds.DefaultGroupSettings);
				hashTable.Add("DefaultPaneSettings", PropertyIds.DefaultPaneSettings);
				hashTable.Add("DragWindowStyle", PropertyIds.DragWindowStyle);
				// The serialized name "Cursor" maps to PropertyIds.DragCursor. Its case writes
				// base.Cursor instead of a field declared in this class.
				hashTable.Add("Cursor", PropertyIds.DragCursor);
				hashTable.Add("DockAreas", PropertyIds.DockAreas);
				hashTable.Add("ImageSizeCaption", PropertyIds.ImageSizeCaption);
				hashTable.Add("ImageSizeTab", PropertyIds.ImageSizeTab);
				hashTable.Add("ScaleImages", PropertyIds.ScaleImages);
				hashTable.Add("ShowCloseButton", PropertyIds.ShowCloseButton);
				hashTable.Add("ShowFloatingWindows", PropertyIds.ShowFloatingWindows);
				hashTable.Add("ShowMaximizeButton", PropertyIds.ShowMaximizeButton);
				hashTable.Add("ShowMinimizeButton", PropertyIds.ShowMinimizeButton);
				hashTable.Add("ShowPinButton", PropertyIds.ShowPinButton);
				hashTable.Add("ShowToolTips", PropertyIds.ShowToolTips);
				hashTable.Add("SplitterBarAppearance", PropertyIds.SplitterBarAppearance);
				hashTable.Add("UnpinnedTabAreaAppearance", PropertyIds.UnpinnedTabAreaAppearance);
				hashTable.Add("SplitterBarWidth", PropertyIds.SplitterBarWidth);
				hashTable.Add("UseDefaultContextMenus", PropertyIds.UseDefaultContextMenus);
				hashTable.Add("ShowUnpinnedTabAreas", PropertyIds.ShowUnpinnedTabAreas);
				hashTable.Add("CaptionButtonStyle", PropertyIds.CaptionButtonStyle);
				hashTable.Add("HotTracking", PropertyIds.HotTracking);
				hashTable.Add("DragWindowColor", PropertyIds.DragWindowColor);
				hashTable.Add("DragWindowOpacity", PropertyIds.DragWindowOpacity);
				hashTable.Add("CaptionButtonAlignment", PropertyIds.CaptionButtonAlignment);
				hashTable.Add("ShowDisabledButtons", PropertyIds.ShowDisabledButtons);
				hashTable.Add("AnimationEnabled", PropertyIds.AnimationEnabled);
				hashTable.Add("AnimationSpeed", PropertyIds.AnimationSpeed);
				hashTable.Add("WindowStyle", PropertyIds.WindowStyle);
				hashTable.Add("CaptionStyle", PropertyIds.CaptionStyle);
				hashTable.Add("ImageTransparentColor", PropertyIds.ImageTransparentColor);
				hashTable.Add("AllowDrop", PropertyIds.AllowDrop);
				hashTable.Add("SupportThemes", PropertyIds.SupportThemes);
				hashTable.Add("AlphaBlendEnabled", PropertyIds.AlphaBlendEnabled);
				hashTable.Add("FlatMode", PropertyIds.FlatMode);
				hashTable.Add("AlphaBlendMode", PropertyIds.AlphaBlendMode);
				hashTable.Add("CompressUnpinnedTabs", PropertyIds.CompressUnpinnedTabs);
				hashTable.Add("UnpinnedTabStyle", PropertyIds.UnpinnedTabStyle);
				hashTable.Add("UnpinnedTabHoverAction", PropertyIds.UnpinnedTabHoverAction);
				hashTable.Add("LayoutStyle", PropertyIds.LayoutStyle);

				// The static is assigned only after every name has been added, so a later
				// constructor that finds it non-null reads the complete table.
				hashPropIds = hashTable;
			}

			// Unlike the public constructors, this one does not chain to this(). No license check
			// runs, and the component is never added to a container, which is why license and
			// container are set to null below. The block gives every member field the same value
			// its declaration gives it. Any property whose entry is missing from the stream keeps
			// its default, and each DeserializeProperty call below is passed that default as the
			// current value.
			eventManager = null;
			hostControl = null;
			this.appearances = null;

			this.activePane = null;
			this.autoHideDelay = AutoHideDelayDefault;
			this.borderStyleUnpinnedTabArea = UIElementBorderStyle.Default;
			this.borderStyleSplitterBars = UIElementBorderStyle.Default;
			this.controlPanes = null;
			this.defaultPaneSettings = null;
			this.defaultGroupSettings = null;
			this.dragWindowStyle = DragWindowStyleDefault;
			this.imageList = null;
			this.imageSizeCaption = DefaultImageSize;
			this.imageSizeTab = DefaultImageSize;
			this.dockAreas = null;
			this.scaleImages = ScaleImagesDefault;
			this.showFloatingWindows = ShowFloatingWindowsDefault;
			this.showPinButton = ShowPinButtonDefault;
			this.showCloseButton = ShowCloseButtonDefault;
			this.showMaximizeButton = ShowMaximizeButtonDefault;
			this.showMinimizeButton = ShowMinimizeButtonDefault;
			this.showToolTips = ShowToolTipsDefault;
			this.splitterBarAppearanceHolder = null;
			this.splitterBarWidth = SplitterBarWidthDefault;
			this.unpinnedTabAreaAppearanceHolder = null;
			this.useDefaultContextMenus = UseDefaultContextMenusDefault;
			this.showUnpinnedTabAreas = DefaultableBoolean.Default;
			this.captionButtonStyle = UIElementButtonStyle.Default;
			this.hotTracking = HotTrackingDefault;
			this.dragWindowOpacity = DragWindowOpacityDefault;
			this.dragWindowColor = DragWindowColorDefault;
			this.hotTrackingPane = null;
			this.hotTrackingArea = HotTrackPaneArea.None;
			this.captionButtonAlignment = CaptionButtonAlignmentDefault;
			this.showDisabledButtons = ShowDisabledButtonsDefault;
            this.layoutSuspended = false;
            this.animationSpeed = AnimationSpeedDefault;
			this.animationEnabled = AnimationEnabledDefault;
			this.windowStyle = WindowStyleDefault;
			this.captionStyle = CaptionStyle.Default;
			this.imageTransparentColor = Color.Transparent;
			this.allowDrop = AllowDropDefault;
			this.compressUnpinnedTabs = CompressUnpinnedTabsDefault;
			this.unpinnedTabStyle = tabsui.TabStyle.Default;
			this.unpinnedTabHoverAction = UnpinnedTabHoverActionDefault;
			this.layoutStyle = LayoutStyleDefault;
			// A new four-slot array, so the deserialized instance starts with no unpinned tab
			// areas stored.
			this.tabAreas = new UnpinnedTabArea[4];
			
			this.unusedUnpinnedTabAreas = null;
			this.autoHideControl = null;
			this.windowDockingAreas = null;
			this.dockableWindows = null;
			this.floatingWindows = null;
			this.mdiChildForms = null;
			this.unusedDockableWindows = null;
			this.unusedWindowDockingAreas = null;
			this.unusedFloatingWindows = null;
			this.paneButtonImages = null;
			this.paneButtonImageStreams = null;
			this.license = null;
			this.container = null;
			this.subObjectPropChangeHandler = null;
            this.initializing = false;
			// The two version counters again start one apart, matching their declarations.
			panesCollectionVersion = unchecked(Int32.MinValue + 1);
			lastCheckedPanesCollectionVersion = int.MinValue;
			this.panesCollection = null;
			this.isDisposing = false;
			this.tooltip = null;
			this.formDeactivateHandler = null;
			this.formActivateHandler = null;
			this.formLoadHandler = null;
			this.dragManager = null;
			this.isHostFormActive = false;
			this.hookedHostControlForm = null;
			
			this.contextMenu = null;
			this.menuItemClickHandler = null;
			this.initializingComponent = false;
			this.lastEnteredElement = null;
			this.hideFloatingWindows = false;
			this.dragOverElement = null;
			this.isLoadingFromStream = false;
			this.isUnpinning = false;
			this.isPinning = false;
			this.hookHostControlFormCounter = 0;
			this.isResuming = false;
			this.elementFromPoint = null;
			this.isUnhooking = false;
			this.isCheckingActivePane = false;
			this.parentManager = null;
			this.hookedHostFormParent = null;
			this.initializingCollections = false;
			this.loadingBaseClassSettings = false;
			this.msDockManager = null;
			this.checkDragDropInvoke = null;

			// Entries are handled one at a time, and each case writes its own field, so no case
			// depends on another entry having been read first.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				object entryName;
				// The null check comes first because Hashtable.ContainsKey throws on a null key.
				// The assignment inside the condition keeps the name for the lookup in the switch.
				// Names not in the table are skipped without error.
				if (entry.Name != null &&
					 UltraDockManager.hashPropIds.ContainsKey((entryName = entry.Name)))
				{
					// The stored value is unboxed to PropertyIds. Every name in the table has its
					// own case below.
					switch ((PropertyIds)hashPropIds[entryName])
					{
						case PropertyIds.Appearances:
							// The field is written directly, bypassing the Appearances setter, so
							// no SubObjectPropChanged handler is attached here and no
							// NotifyPropChange is raised. The same holds for the other collection
							// and settings fields in this switch.
							this.appearances = (AppearancesCollection)Utils.DeserializeProperty(entry, typeof( AppearancesCollection ), this.appearances);
							break;
						case PropertyIds.AutoHideDelay:
							this.autoHideDelay = (int)Utils.DeserializeProperty(entry, typeof(int), this.autoHideDelay);
							break;
						case PropertyIds.AnimationEnabled:
							this.animationEnabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.animationEnabled);
							break;
						case PropertyIds.AnimationSpeed:
							this.animationSpeed = (AnimationSpeed)Utils.DeserializeProperty(entry, typeof(AnimationSpeed), this.animationSpeed);
							break;
						case PropertyIds.BorderStyleSplitterBars:
							this.borderStyleSplitterBars = (UIElementBorderStyle)Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.borderStyleSplitterBars);
							break;
						case PropertyIds.BorderStyleUnpinnedTabArea:
							this.borderStyleUnpinnedTabArea = (UIElementBorderStyle)Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.borderStyleUnpinnedTabArea);
							break;
						case PropertyIds.ControlPanes:
							this.controlPanes = (DockableControlPanesCollection)Utils.DeserializeProperty(entry, typeof(DockableControlPanesCollection), this.controlPanes);
							break;
						case PropertyIds.DefaultGroupSettings:
							this.defaultGroupSettings = (GroupSettings)Utils.DeserializeProperty(entry, typeof(GroupSettings), this.defaultGroupSettings);
							break;
						case PropertyIds.DefaultPaneSettings:
							this.defaultPaneSettings = (PaneSettings)Utils.DeserializeProperty(entry, typeof(PaneSettings), this.defaultPaneSettings);
							break;
						case PropertyIds.DragWindowStyle:
							this.dragWindowStyle = (DragWindowStyle)Utils.DeserializeProperty(entry, typeof(DragWindowStyle), this.dragWindowStyle);
							break;
						case PropertyIds.DragWindowColor:
							this.dragWindowColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.dragWindowColor);
							break;
						case PropertyIds.DragWindowOpacity:
							this.dragWindowOpacity = (double)Utils.DeserializeProperty(entry, typeof(double), this.dragWindowOpacity);
							break;
						case PropertyIds.DragCursor:
							// Unlike most cases, this one and the SupportThemes, FlatMode and
							// AlphaBlendMode cases go through base class property setters rather
							// than fields of this class.
							base.Cursor = (Cursor)Utils.DeserializeProperty(entry, typeof(Cursor), base.Cursor);
							break;
						case PropertyIds.DockAreas:
							this.dockAreas = (DockAreasCollection)Utils.DeserializeProperty(entry, typeof(DockAreasCollection), this.dockAreas);
							break;
						case PropertyIds.HotTracking:
							this.hotTracking = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.hotTracking);
							break;
						case PropertyIds.ImageSizeCaption:
							this.imageSizeCaption = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.imageSizeCaption);
							break;
						case PropertyIds.ImageSizeTab:
							this.imageSizeTab = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.imageSizeTab);
							break;
						case PropertyIds.ImageTransparentColor:
							this.imageTransparentColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.imageTransparentColor);
							break;
						case PropertyIds.CaptionButtonAlignment:
							this.captionButtonAlignment = (CaptionButtonAlignment)Utils.DeserializeProperty(entry, typeof(CaptionButtonAlignment), this.captionButtonAlignment);
							break;
						case PropertyIds.ScaleImages:
							this.scaleImages = (ScaleImage)Utils.DeserializeProperty(entry, typeof(ScaleImage), this.scaleImages);
							break;
						case PropertyIds.ShowCloseButton:
							this.showCloseButton = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showCloseButton);
							break;
						case PropertyIds.ShowDisabledButtons:
							this.showDisabledButtons = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showDisabledButtons);
							break;
						case PropertyIds.ShowFloatingWindows:
							this.showFloatingWindows = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showFloatingWindows);
							break;
						case PropertyIds.ShowMaximizeButton:
							this.showMaximizeButton = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showMaximizeButton);
							break;
						case PropertyIds.ShowMinimizeButton:
							this.showMinimizeButton = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showMinimizeButton);
							break;
						case PropertyIds.ShowPinButton:
							this.showPinButton = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showPinButton);
							break;
						case PropertyIds.ShowToolTips:
							this.showToolTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showToolTips);
							break;
						case PropertyIds.ShowUnpinnedTabAreas:
							this.showUnpinnedTabAreas = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.showUnpinnedTabAreas);
							break;
						case PropertyIds.SplitterBarAppearance:
							this.splitterBarAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.splitterBarAppearanceHolder);
							break;
						case PropertyIds.UnpinnedTabAreaAppearance:
							this.unpinnedTabAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.unpinnedTabAreaAppearanceHolder);
							break;
						case PropertyIds.SplitterBarWidth:
							this.splitterBarWidth = (int)Utils.DeserializeProperty(entry, typeof(int), this.splitterBarWidth);
							break;
						case PropertyIds.CaptionButtonStyle:
							this.captionButtonStyle = (UIElementButtonStyle)Utils.DeserializeProperty(entry, typeof(UIElementButtonStyle), this.captionButtonStyle);
							break;
						case PropertyIds.CaptionStyle:
							this.captionStyle = (CaptionStyle)Utils.DeserializeProperty(entry, typeof(CaptionStyle), this.captionStyle);
							break;
						case PropertyIds.SupportThemes:
							base.SupportThemes = (bool)Utils.DeserializeProperty(entry, typeof(bool), base.SupportThemes);
							break;
						case PropertyIds.WindowStyle:
							this.windowStyle = (WindowStyle)Utils.DeserializeProperty(entry, typeof(WindowStyle), this.windowStyle);
							break;
						case PropertyIds.UseDefaultContextMenus:
							this.useDefaultContextMenus = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.useDefaultContextMenus);
							break;
						case PropertyIds.AlphaBlendEnabled:
							// This case goes through this class's AlphaBlendEnabled property
							// rather than a field or a base property.
							this.AlphaBlendEnabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.AlphaBlendEnabled);
							break;
						case PropertyIds.FlatMode:
							base.FlatMode = (bool)Utils.DeserializeProperty(entry, typeof(bool), base.FlatMode);
							break;
						case PropertyIds.AllowDrop:
							this.allowDrop = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.allowDrop);
							break;
						case PropertyIds.AlphaBlendMode:
							base.AlphaBlendMode = (AlphaBlendMode)Utils.DeserializeProperty(entry, typeof(AlphaBlendMode), base.AlphaBlendMode);
							break;
						case PropertyIds.CompressUnpinnedTabs:
						    this.compressUnpinnedTabs = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.compressUnpinnedTabs);
						    break;
						case PropertyIds.UnpinnedTabStyle:
							this.unpinnedTabStyle = (tabsui.TabStyle)Utils.DeserializeProperty(entry, typeof(tabsui.TabStyle), this.unpinnedTabStyle);
							break;
						case PropertyIds.UnpinnedTabHoverAction:
							this.unpinnedTabHoverAction = (UnpinnedTabHoverAction)Utils.DeserializeProperty(entry, typeof(UnpinnedTabHoverAction), this.unpinnedTabHoverAction);
							break;
						case PropertyIds.LayoutStyle:
							this.layoutStyle = (DockAreaLayoutStyle)Utils.DeserializeProperty(entry, typeof(DockAreaLayoutStyle), this.LayoutStyle);
							break;
						default:
							break;
					}
				}
			}
		}

		#endregion Serialization/Deserialization

		#region Properties

		#region Appearances

		/// <summary>
		/// A collection of named Appearance objects.
		/// </summary>
		[LocalizedDescription("LD_UltraDockManager_P_Appearances")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearancesCollection Appearances
		{
			get
			{
				// The collection is created on first read, so the getter never returns null, even
				// after the collection has been reset or set to null.
				if (this.appearances == null)
				{
					this.appearances = new AppearancesCollection(this);

					// A newly created collection is hooked at once, so property changes inside it
					// reach this component through SubObjectPropChangeHandler.
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				}
				return this.appearances;
			}
			set
			{
				// This is a reference comparison. Assigning the instance already held does
				// nothing: no handler is changed and no notification is raised.
				if (value != this.appearances)
				{
					if ( this.appearances != null )
					{
						// The old collection is unhooked first, so it stops raising change
						// notifications into this component once it is replaced.
						this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					}
					this.appearances = value;

					// Null is accepted and leaves nothing hooked. The next read of Appearances
					// then creates a new empty collection.
					if ( this.appearances != null )
					{
						this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.NotifyPropChange( PropertyIds.Appearances );
				}
			}
		}

		/// <summary>
		/// The property system finds ShouldSerializeAppearances and ResetAppearances by name.
		/// EditorBrowsable(Never) hides both from IntelliSense.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			// An empty collection is not serialized. For example, reading Appearances on a fresh
			// instance creates a collection with Count 0, and this method still returns false.
			return ( null != this.appearances && this.appearances.Count > 0 );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAppearances()
		{
			// Calling this when no collection exists is a no-op and raises no notification.
			if ( null != this.appearances )
			{
				// The handler is removed before the field is cleared, so the discarded collection
				// holds no route back into this component.
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
				this.NotifyPropChange ( PropertyIds.Appearances );
			}
		}

		#endregion Appearances

		#region ActivePane

		/// <summary>
		/// Returns the pane that is currently active.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DockableControlPane ActivePane
		{
			get
			{
				// When no active pane is stored, NotifyPossibleActivePaneChange is called first.
				// The field is then returned as it stands after that call, which may still be
				// null.
				if ( null == this.activePane )
					this.NotifyPossibleActivePaneChange( );

				return this.activePane;
			}
		}

		#endregion ActivePane

		#region AutoHideDelay

		/// <summary>
		/// Indicates the time flyouts remain visible after the pointer is no longer over the flyout or
		/// auto-hided pane (can be set to zero).
		/// </summary>
		[LocalizedDescription("LD_UltraDockManager_P_AutoHideDelay")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(AutoHideDelayDefault)]
		public int AutoHideDelay
		{
			get
			{
				return this.autoHideDelay;
			}
			set
			{
				// The raw value is compared before it is clamped. For example, if the stored value
				// is 0 and -20 is assigned, the comparison finds them different, the value is
				// clamped back to 0, and NotifyPropChange still fires.
				if (this.autoHideDelay != value)
				{
					// Negative values become 0, so the stored delay is never negative. Assigning
					// 300 stores 300, while assigning -20 stores 0.
					this.autoHideDelay = Math.Max(0, value);

					this.NotifyPropChange(PropertyIds.AutoHideDelay);
				}
			}
		}

		#endregion AutoHideDelay

        #endregion Properties
	}
}
