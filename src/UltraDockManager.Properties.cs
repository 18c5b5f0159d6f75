using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Windows.Forms;


using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDock.Design;
using Infragistics.Win;

using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The root class for the Docking framework. 
	/// </summary>
	public partial class UltraDockManager : 
		UltraComponentControlManagerBase, 
		Infragistics.Shared.IUltraLicensedComponent, 
		ISupportInitialize, 
		ISerializable, 
		IDeserializationCallback,
		IImageListProvider
	{
		#region Properties

		#region BorderStyleUnpinnedTabArea

        /// <summary>
		/// Gets/sets the border style for the edge of the client area where the unpinned tabs
        /// of autohide panes are displayed.
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_BorderStyleUnpinnedTabArea")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(UIElementBorderStyle.Default)]
		public UIElementBorderStyle BorderStyleUnpinnedTabArea
		{
			get { return this.borderStyleUnpinnedTabArea; }
			set 
			{ 
				if ( this.borderStyleUnpinnedTabArea != value )
				{
					// Validation happens before assignment, so an undefined value throws and
					// leaves the current style unchanged.
					if ( !System.Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( UIElementBorderStyle ) );
							
					this.borderStyleUnpinnedTabArea = value; 

					this.InvalidateUnpinnedTabAreas( true, true );
                    this.NotifyPropChange(PropertyIds.BorderStyleUnpinnedTabArea);
				}
			}
		}

		/// <summary>
		/// Gets the resolved border style for the edge of the client area where the unpinned tabs
		/// of autohide panes are displayed.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable( false )]
		public UIElementBorderStyle BorderStyleUnpinnedTabAreaResolved
		{
			get
			{
				UIElementBorderStyle resolvedValue = this.borderStyleUnpinnedTabArea;

				// Unlike the splitter bars, Default here always resolves to None, regardless of
				// window style or design mode.
				if ( resolvedValue == UIElementBorderStyle.Default )
					resolvedValue = UIElementBorderStyle.None;

				// Even an explicitly set style passes through the FlatMode adjustment, so the
				// resolved value may differ from the stored one.
				return Infragistics.Win.DrawUtility.AdjustBorderStyle( resolvedValue, this.FlatMode );
			}
		}

		#endregion // BorderStyleUnpinnedTabArea

		#region BorderStyleSplitterBars

        /// <summary>
		/// Gets/sets the border style for splitter bars.
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_BorderStyleSplitterBars")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(UIElementBorderStyle.Default)]
		public UIElementBorderStyle BorderStyleSplitterBars
		{
			get { return this.borderStyleSplitterBars; }
			set 
			{ 
				if ( this.borderStyleSplitterBars != value )
				{
					if ( !System.Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( UIElementBorderStyle ) );
							
					this.borderStyleSplitterBars = value; 

					this.DirtyChildElements();
                    this.NotifyPropChange(PropertyIds.BorderStyleSplitterBars);
				}
			}
		}

		/// <summary>
		/// Gets the resolved border style for splitter bars.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable( false )]
		public UIElementBorderStyle BorderStyleSplitterBarsResolved
		{
			get
			{
				UIElementBorderStyle resolvedValue = this.borderStyleSplitterBars;

				// A VC6 window style takes precedence over design mode. Dotted is used only when
				// the style is not VC6 and the manager is in design mode.
				if ( resolvedValue == UIElementBorderStyle.Default )
				{
					if ( this.WindowStyle == Infragistics.Win.UltraWinDock.WindowStyle.VC6 )
						resolvedValue = UIElementBorderStyle.RaisedSoft;
					else if ( this.IsDesignMode )
						resolvedValue = UIElementBorderStyle.Dotted;
					else
						resolvedValue = UIElementBorderStyle.None;
				}

				// Both explicit and defaulted styles are adjusted for FlatMode before being
				// returned.
				return Infragistics.Win.DrawUtility.AdjustBorderStyle( resolvedValue, this.FlatMode );
			}
		}

		#endregion // BorderStyleSplitterBars

        #region ControlPanes  

        /// <summary>
        /// Returns the collection of <see cref="ControlPane"/> instances usually representing controls that may be docked in the <see cref="DockAreas"/>. 
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ControlPanes")]
        [LocalizedCategory("LC_Collection")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public DockableControlPanesCollection ControlPanes
		{
			get
			{
				if ( this.controlPanes == null )
				{
					this.controlPanes = new DockableControlPanesCollection();

					// Before initialization completes, the new collection is not bound to this
					// manager here. Only the change handler is attached at creation.
					if ( this.IsInitialized )
						this.controlPanes.InitControl( this );

					// The getter creates the collection at most once, so the handler is attached
					// exactly once per instance.
					this.controlPanes.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.controlPanes;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ControlPanes"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="ControlPanes"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeControlPanes()
		{
			// The field is read instead of the property, so a serialization check never creates
			// the collection. An empty collection is not serialized.
			return this.controlPanes != null && this.controlPanes.Count > 0;
		}

		/// <summary>
		/// Removes all items from the <see cref="ControlPanes"/> collection. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetControlPanes()
		{
			// The collection is cleared in place rather than replaced, so its change subscription
			// stays intact. Nothing happens if it was never created.
			if ( this.controlPanes != null )
				this.controlPanes.Clear();
		}
		#endregion //ControlPanes

        

		#region DefaultPaneSettings

        /// <summary>
        /// Returns a <see cref="PaneSettings"/> that determines default settings for <see cref="DockableControlPane"/> instances.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_DefaultPaneSettings")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public PaneSettings DefaultPaneSettings
		{
			get
			{
				if ( this.defaultPaneSettings == null )
				{
					this.defaultPaneSettings = new PaneSettings();

					// Unlike ControlPanes and DockAreas, the settings object is bound to the
					// manager immediately, whether or not initialization has finished.
					this.defaultPaneSettings.InitControl( this );
					this.defaultPaneSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.defaultPaneSettings;
			}
		}

		/// <summary>
		/// Determines if the <see cref="DefaultPaneSettings"/> is set to a non-default value.
		/// </summary>
		/// <value>Returns true if the <see cref="DefaultPaneSettings"/> is set to a non-default value.</value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDefaultPaneSettings
		{
			get
			{
				// This becomes true as soon as the object has been created, for example by a
				// single read of DefaultPaneSettings, whatever its contents.
				return this.defaultPaneSettings != null;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DefaultPaneSettings"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="DefaultPaneSettings"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeDefaultPaneSettings()
		{
			// The property read on the left creates defaultPaneSettings if it does not exist yet.
			// The right-hand operand reads the field directly and relies on that creation
			// happening first, so the operands must not be swapped. As a side effect,
			// serialization checks always allocate the settings object.
			return this.DefaultPaneSettings.ShouldSerialize() || 
				this.defaultPaneSettings.ForceSerialization;
		}

		/// <summary>
		/// Resets the <see cref="DefaultPaneSettings"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetDefaultPaneSettings()
		{
			if ( this.HasDefaultPaneSettings == false )
				return;

			// The reset happens in place, keeping the same instance and its change subscription.
			// If the object was never created, nothing is allocated.
			this.defaultPaneSettings.Reset();
		}

		#endregion // DefaultPaneSettings

		#region DefaultGroupSettings

        /// <summary>
        /// Returns a <see cref="GroupSettings"/> that determines default settings for <see cref="SplitGroup"/> instances.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_DefaultGroupSettings")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public GroupSettings DefaultGroupSettings
		{
			get
			{
				if ( this.defaultGroupSettings == null )
				{
					this.defaultGroupSettings = new GroupSettings();

					this.defaultGroupSettings.InitControl( this );
					this.defaultGroupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.defaultGroupSettings;
			}			
		}

		/// <summary>
		/// Determines if the <see cref="DefaultGroupSettings"/> is set to a non-default value.
		/// </summary>
		/// <value>Returns true if the <see cref="DefaultGroupSettings"/> is set to a non-default value.</value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDefaultGroupSettings
		{
			get
			{
				// This is true once the object exists, even if every setting still holds its
				// default.
				return this.defaultGroupSettings != null;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DefaultGroupSettings"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="DefaultGroupSettings"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeDefaultGroupSettings()
		{
			// The property read on the left creates defaultGroupSettings if needed, which keeps
			// the direct field read on the right from being null. Keep this operand order.
			return this.DefaultGroupSettings.ShouldSerialize() || 
				this.defaultGroupSettings.ForceSerialization;
		}

		/// <summary>
		/// Resets the <see cref="DefaultGroupSettings"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetDefaultGroupSettings()
		{
			if ( this.HasDefaultGroupSettings == false )
				return;

			// The existing instance is reset in place. When nothing was created, this returns
			// without allocating.
			this.defaultGroupSettings.Reset();
		}
		#endregion // DefaultGroupSettings

		#region DragWindowStyle

        /// <summary>
		/// Gets/sets the style of the floating outline/window shown during dock operations.
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_DragWindowStyle")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(DragWindowStyle.Outline)]
        public DragWindowStyle DragWindowStyle
		{
			get
			{
				return this.dragWindowStyle;
			}
			set
			{
				if ( this.dragWindowStyle == value )
					return;
				
				if ( !System.Enum.IsDefined( typeof( DragWindowStyle ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DragWindowStyle ) );
							
				this.dragWindowStyle = value;

                this.NotifyPropChange(PropertyIds.DragWindowStyle);
			}
		}

		/// <summary>
		/// Returns the resolved DragWindowStyle
		/// </summary>
		/// <value>Returns one of the <see cref="DragWindowStyle"/> values indicating how the resolved drag window style.</value>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public DragWindowStyle DragWindowStyleResolved
		{
			get
			{	
				// if the layered windows are not supported, we automatically will use the Outline, regardless of the user-specified property
				if ( !areLayeredWindowsSupported )
					return DragWindowStyle.Outline;
	
				return this.dragWindowStyle;
			}
		}
		#endregion //DragWindowStyle

		#region ImageList

        /// <summary>
		/// Returns or sets the <see cref="System.Windows.Forms.ImageList"/> used by the contained <see cref="DockableControlPane"/> and <see cref="FloatingWindowCaption"/> elements. 
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ImageList")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(null)]
        public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				// Exit if the new value is the same as the current one.
				if ( object.ReferenceEquals( this.imageList, value ) )
					return;

				this.imageList = value;

				this.DirtyChildElements();

				// Child elements are always dirtied, but the tab managers are updated only outside
				// of initialization.
				if ( this.IsInitializing == false )
					this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.ImageList ) );

                this.NotifyPropChange(PropertyIds.ImageList);
			}
		}

		#endregion // ImageList

		#region ImageSizeCaption

        /// <summary>
        /// Returns or sets the size of an image associated with a <see cref="ControlPane"/> caption or a floating window title. 
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ImageSizeCaption")]
		[LocalizedCategory("LC_Appearance")]
		public Size ImageSizeCaption
		{
			get
			{
				return this.imageSizeCaption;
			}
			set
			{	
				if ( this.imageSizeCaption == value )
					return;																   			

				// verify the parameters
				if ( value.Width < MinimumImageSize.Width || value.Height < MinimumImageSize.Height )
					throw new System.ArgumentOutOfRangeException(string.Format(SR.GetString("LE_V2_Exception_42"),MinimumImageSize.ToString()) );

				this.imageSizeCaption = value;

				// dirty the child UI elements
				this.InvalidateAutoHideControl( true, true );
				this.InvalidatePaneControls( true, false, true );
				this.DirtyChildElements();

                this.NotifyPropChange(PropertyIds.ImageSizeCaption);
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ImageSizeCaption"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="ImageSizeCaption"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeImageSizeCaption()
		{
			// DefaultImageSize serves as the "not set" marker. The resolved getter maps it to a
			// separate default, so explicitly assigning DefaultImageSize cannot be told apart from
			// never setting it.
			return this.imageSizeCaption != DefaultImageSize;
		}

		/// <summary>
		/// Resets the <see cref="ImageSizeCaption"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetImageSizeCaption()
		{
			// The reset goes through the setter, so DefaultImageSize must satisfy the
			// MinimumImageSize check, or the reset throws. It also triggers the same invalidation
			// and notification as an ordinary assignment.
			this.ImageSizeCaption = DefaultImageSize;
		}

		/// <summary>
		/// Returns the resolved size of an image associated with a <see cref="ControlPane"/> caption or a floating window title. 
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable( false )]
		public Size ImageSizeCaptionResolved
		{
			get
			{
				// The stored DefaultImageSize is replaced by DefaultImageSizeCaption only here.
				// Callers that draw should use this property, not ImageSizeCaption.
				if ( this.imageSizeCaption == DefaultImageSize )
					return DefaultImageSizeCaption;
				else
					return this.imageSizeCaption;
			}
		}

		#endregion // ImageSizeCaption

		#region ImageSizeTab

        /// <summary>
		/// Returns or sets the size of the images associated with dockable tabs.
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ImageSizeTab")]
		[LocalizedCategory("LC_Appearance")]
		public Size ImageSizeTab
		{
			get
			{
				return this.imageSizeTab;
			}
			set
			{	
				if ( this.imageSizeTab == value )
					return;																   			

				// verify the parameters
				if ( value.Width < MinimumImageSize.Width || value.Height < MinimumImageSize.Height )
					throw new System.ArgumentOutOfRangeException(string.Format(SR.GetString("LE_V2_Exception_43"),MinimumImageSize.ToString()) );

				this.imageSizeTab = value;

				// During initialization, only child elements are dirtied. The tab areas, pane
				// controls and tab managers are left alone.
				if ( this.IsInitializing == false )
				{
					// dirty the child UI elements
					this.InvalidateUnpinnedTabAreas( true, true );
					this.InvalidatePaneControls( true, false, true );
					this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.ImageSizeTab ) );
				}

				this.DirtyChildElements();

                this.NotifyPropChange(PropertyIds.ImageSizeTab);
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ImageSizeTab"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="ImageSizeTab"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeImageSizeTab()
		{
			// DefaultImageSize marks the tab image size as unset. The resolved getter substitutes
			// DefaultResolvedImageSize for it.
			return this.imageSizeTab != DefaultImageSize;
		}

		/// <summary>
		/// Resets the <see cref="ImageSizeTab"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetImageSizeTab()
		{
			// Assigning through the setter applies the minimum-size check and the invalidation to
			// the default value as well.
			this.ImageSizeTab = DefaultImageSize;
		}

		/// <summary>
		/// Returns the resolved size of the images associated with dockable tabs.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable( false )]
		public Size ImageSizeTabResolved
		{
			get
			{
				// Tabs resolve the unset marker to DefaultResolvedImageSize, while captions use
				// DefaultImageSizeCaption. The two defaults are independent.
				if ( this.imageSizeTab == DefaultImageSize )
					return DefaultResolvedImageSize;
				else
					return this.imageSizeTab;
			}
		}

		#endregion // ImageSizeTab

		#region DockAreas
        /// <summary>
        /// Returns the collection of <see cref="DockableControlPane"/> instances associated with this control.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_DockAreas")]
        [LocalizedCategory("LC_Collection")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DockAreasCollection DockAreas
		{
			get
			{
				if ( this.dockAreas == null )
				{
					this.dockAreas = new DockAreasCollection();

					// Binding is deferred until initialization, as with ControlPanes.
					if ( this.IsInitialized )
						this.dockAreas.InitControl( this );

					this.dockAreas.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.dockAreas;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DockAreas"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="DockAreas"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeDockAreas()
		{
			// The field is read directly, so checking serialization does not create the
			// collection. An empty collection is not serialized.
			return this.dockAreas != null && this.dockAreas.Count > 0;
		}
		#endregion //DockAreas			
		#region ScaleImages

        /// <summary>
		/// Gets/sets whether images are scaled to the ImageSize.
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ScaleImages")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(ScaleImage.OnlyWhenNeeded)]
        public Infragistics.Win.ScaleImage ScaleImages
		{
			get
			{
				return this.scaleImages;
			}
			set
			{
				if ( this.scaleImages == value )
					return;
				
				if ( !System.Enum.IsDefined( typeof( Infragistics.Win.ScaleImage ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( Infragistics.Win.ScaleImage ) );
							
				this.scaleImages = value;

				// As with ImageSizeTab, the heavier invalidation is skipped while initializing,
				// but DirtyChildElements still runs.
				if ( this.IsInitializing == false )
				{
					this.InvalidateUnpinnedTabAreas( true, true );
					this.InvalidatePaneControls( true, false, true );
					this.InvalidateAutoHideControl( true, true );
					this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.ScaleImages ) );
				}

				this.DirtyChildElements();

                this.NotifyPropChange(PropertyIds.ScaleImages);
			}
		}
		#endregion //ScaleImages

		#region ShowPinButton

        /// <summary>
        /// Returns or sets a value that indicates whether a pin button is shown in the <see cref="FloatingWindowCaption"/> and
        /// <see cref="ControlPane"/> caption areas.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowPinButton")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool ShowPinButton
		{
			get
			{
				return this.showPinButton;
			}
			set
			{
				if ( this.showPinButton == value )
					return;
				
				this.showPinButton = value;

				// ShowUnpinnedTabAreasResolved falls back to this flag when ShowUnpinnedTabAreas
				// is Default. The tab area visibility is therefore recomputed whenever the pin
				// button setting changes.
				this.ResetUnpinnedTabAreaVisibility();

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowPinButton );
			}
		}
		#endregion //ShowPinButton

		#region ShowCloseButton

        /// <summary>
        /// Returns or sets a value that indicates whether a close button is shown in the <see cref="FloatingWindowCaption"/> and
        /// <see cref="ControlPane"/> caption areas.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowCloseButton")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool ShowCloseButton
		{
			get
			{
				return this.showCloseButton;
			}
			set
			{
				if ( this.showCloseButton == value )
					return;
				
				this.showCloseButton = value;

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowCloseButton );
			}
		}

		#endregion //ShowCloseButton

		#region ShowMaximizeButton

        /// <summary>
        /// Returns or sets a value that indicates whether a maximize button is shown in the <see cref="SplitGroup"/> caption
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowMaximizeButton")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(false)]
		public bool ShowMaximizeButton
		{
			get
			{
				return this.showMaximizeButton;
			}
			set
			{
				if ( this.showMaximizeButton == value )
					return;
				
				this.showMaximizeButton = value;

				// dirty the child UI elements
				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowMaximizeButton );
			}
		}

		#endregion //ShowMaximizeButton

		#region ShowMinimizeButton

        /// <summary>
        /// Returns or sets a value that indicates whether a minimize button is shown in the <see cref="SplitGroup"/> caption
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowMinimizeButton")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(false)]
		public bool ShowMinimizeButton
		{
			get
			{
				return this.showMinimizeButton;
			}
			set
			{
				if ( this.showMinimizeButton == value )
					return;
				
				this.showMinimizeButton = value;

				// dirty the child UI elements
				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowMinimizeButton );
			}
		}

		#endregion //ShowMinimizeButton

		#region ShowFloatingWindows

        /// <summary>
        /// Returns or sets a value that indicates whether floating window instances 
        /// and their children are displayed.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowFloatingWindows")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		[Browsable( false )]
		public bool ShowFloatingWindows
		{
			get
			{
				return this.showFloatingWindows;
			}
			set
			{
				if ( this.showFloatingWindows == value )
					return;

				this.showFloatingWindows = value;

				// The read happens before ResetFloatingWindowVisibility. Any exception from
				// Visible therefore surfaces before the floating windows are touched.
				bool visible = this.Visible; // intentionally try to access it, so we can determine if its accessible

				this.ResetFloatingWindowVisibility(value);
				
				this.NotifyPropChange( PropertyIds.ShowFloatingWindows );
			}
		}

		#endregion //ShowFloatingWindows

		#region ShowToolTips

        /// <summary>
        /// Returns or sets a value that indicates whether tooltips are generated for caption and tab elements
        /// with text that is too long to be displayed.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowToolTips")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool ShowToolTips
		{
			get
			{
				return this.showToolTips;
			}
			set
			{
				if ( this.showToolTips == value )
					return;

				this.showToolTips = value;

				this.NotifyPropChange( PropertyIds.ShowToolTips );
			}
		}

		#endregion //ShowToolTips			

		#region ShowUnpinnedTabAreas

        /// <summary>
		/// Returns or sets a value indicating whether the unpinned tab area is displayed.
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_ShowUnpinnedTabAreas")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean ShowUnpinnedTabAreas
		{
			get
			{
				return this.showUnpinnedTabAreas;
			}
			set
			{
				if ( this.showUnpinnedTabAreas == value )
					return;

				if ( !System.Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );
							
				this.showUnpinnedTabAreas = value;

				// Visibility is recomputed from the resolved value, which may still depend on
				// ShowPinButton.
				this.ResetUnpinnedTabAreaVisibility( );
				
				this.NotifyPropChange( PropertyIds.ShowUnpinnedTabAreas );
			}
		}

		/// <summary>
		/// Returns a DefaultableBoolean indicating whether the unpinned tab areas are displayed
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable( false )]		
		public DefaultableBoolean ShowUnpinnedTabAreasResolved
		{
			get
			{
				// if show unpin tab area support has been explicitly set by the user use it. 
				// if not use the showPinButton key
				//
				if ( this.ShowUnpinnedTabAreas != DefaultableBoolean.Default )
					return this.ShowUnpinnedTabAreas;
				else
					if (this.ShowPinButton)
					return DefaultableBoolean.True;
				else
					return DefaultableBoolean.False;
			}
		}

		#endregion ShowUnpinnedTabAreas

        #region SplitterBarAppearance  

        /// <summary>
        /// Returns or sets the overall appearance of a splitter bar that is used to resize adjacent cells.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_SplitterBarAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public Infragistics.Win.AppearanceBase SplitterBarAppearance
		{
			get
			{
				if ( this.splitterBarAppearanceHolder == null )
				{
					this.splitterBarAppearanceHolder = new Infragistics.Win.AppearanceHolder();
					this.splitterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The collection is reassigned on every read, not only on creation. The holder
				// therefore always works against whatever Appearances returns at that moment.
				this.splitterBarAppearanceHolder.Collection = this.Appearances;

				return this.splitterBarAppearanceHolder.Appearance;
			}
			set
			{
				// The body runs when there is no holder yet, when the holder has no appearance, or
				// when the value differs. Assigning the current appearance to a holder that
				// already has it does nothing.
				if ( this.splitterBarAppearanceHolder == null ||
					 this.splitterBarAppearanceHolder.HasAppearance == false ||
					( value != this.splitterBarAppearanceHolder.Appearance ) )
				{
					if ( this.splitterBarAppearanceHolder == null )
					{
						this.splitterBarAppearanceHolder = new Infragistics.Win.AppearanceHolder();
						this.splitterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// The collection is set before the appearance is assigned, so the holder is
					// bound to the current Appearances collection when it receives the value.
					this.splitterBarAppearanceHolder.Collection = this.Appearances;

					this.splitterBarAppearanceHolder.Appearance = value;
										
					this.InvalidateControls();

					this.NotifyPropChange( PropertyIds.SplitterBarAppearance );
				}
			}
		}

		/// <summary>
		/// Determines whether an <see cref="Appearance"/> object has been assigned the <see cref="SplitterBarAppearance"/> property
		/// </summary>
		/// <value>Returns true if the <see cref="SplitterBarAppearance"/> property has been assigned an <see cref="Appearance"/> object to or the SplitterBarAppearance itself has been assigned to the Appearance or AppearanceName properties of another Appearance object.</value>
		[Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasSplitterBarAppearance
		{
			get
			{
				// This check never creates the holder, unlike the SplitterBarAppearance getter. It
				// can be used without side effects.
				return this.splitterBarAppearanceHolder != null && this.splitterBarAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="SplitterBarAppearance"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="SplitterBarAppearance"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeSplitterBarAppearance()
		{
			// HasSplitterBarAppearance is checked first, so the holder is known to be non-null
			// before ShouldSerialize is called on it.
			return this.HasSplitterBarAppearance && 
				this.splitterBarAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="SplitterBarAppearance"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSplitterBarAppearance()
		{
			// When no appearance is assigned, the reset is a no-op and raises no notification.
			if ( this.HasSplitterBarAppearance )
			{
				this.splitterBarAppearanceHolder.Reset();
				this.InvalidateControls();
				this.NotifyPropChange( PropertyIds.SplitterBarAppearance );
			}
		}
		#endregion // SplitterBarAppearance

		#region UnpinnedTabAreaAppearance

        /// <summary>
        /// Returns or sets the overall appearance of the unpinned tab area for the client area, 
        /// as well as any default appearance for any <see cref="UnpinnedTabArea"/> instances 
        /// associated with this control's unpinned tab areas.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_UnpinnedTabAreaAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public Infragistics.Win.AppearanceBase UnpinnedTabAreaAppearance
		{
			get
			{
				if ( this.unpinnedTabAreaAppearanceHolder == null )
				{
					this.unpinnedTabAreaAppearanceHolder = new Infragistics.Win.AppearanceHolder();
					this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.unpinnedTabAreaAppearanceHolder.Collection = this.Appearances;

				return this.unpinnedTabAreaAppearanceHolder.Appearance;
			}
			set
			{
				// Same conditions as the splitter appearance setter. The holder is created on
				// demand, and assigning the same appearance again is ignored.
				if ( this.unpinnedTabAreaAppearanceHolder == null ||
					 this.unpinnedTabAreaAppearanceHolder.HasAppearance == false ||
					( value != this.unpinnedTabAreaAppearanceHolder.Appearance ) )
				{
					if ( this.unpinnedTabAreaAppearanceHolder == null )
					{
						this.unpinnedTabAreaAppearanceHolder = new Infragistics.Win.AppearanceHolder();
						this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// The holder is bound to the current Appearances collection before the value
					// is assigned.
					this.unpinnedTabAreaAppearanceHolder.Collection = this.Appearances;
							
					this.unpinnedTabAreaAppearanceHolder.Appearance = value;
										
					// Only the unpinned tab areas are invalidated here, unlike
					// SplitterBarAppearance, which invalidates all controls.
					this.InvalidateUnpinnedTabAreas( true, false );

					this.NotifyPropChange( PropertyIds.UnpinnedTabAreaAppearance );
				}
			}
		}

		/// <summary>
		/// Determines whether an <see cref="Appearance"/> object has been assigned the <see cref="UnpinnedTabAreaAppearance"/> property
		/// </summary>
		/// <value>Returns true if the <see cref="UnpinnedTabAreaAppearance"/> property has been assigned an <see cref="Appearance"/> object to or the UnpinnedTabAreaAppearance itself has been assigned to the Appearance or AppearanceName properties of another Appearance object.</value>
		[Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasUnpinnedTabAreaAppearance
		{
			get
			{
				return this.unpinnedTabAreaAppearanceHolder != null && 
					this.unpinnedTabAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="UnpinnedTabAreaAppearance"/> property should be serialized.
		/// </summary>
		/// <returns>Returns true if the <see cref="UnpinnedTabAreaAppearance"/> property should be serialized;otherwise false.</returns>
		protected bool ShouldSerializeUnpinnedTabAreaAppearance()
		{
			// The Has check runs first, which keeps the holder from being dereferenced while null.
			return this.HasUnpinnedTabAreaAppearance && 
				this.unpinnedTabAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="UnpinnedTabAreaAppearance"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetUnpinnedTabAreaAppearance()
		{
			// With no appearance assigned, nothing is reset, invalidated or notified.
			if ( this.HasUnpinnedTabAreaAppearance )
			{
				this.unpinnedTabAreaAppearanceHolder.Reset();
				this.InvalidateUnpinnedTabAreas( true, false );
				this.NotifyPropChange( PropertyIds.UnpinnedTabAreaAppearance );
			}
		}
				#endregion // UnpinnedTabAreaAppearance

		#region SplitterBarWidth

        /// <summary>
        /// Returns or sets the width of the splitters that are used
        /// to resize ControlPanes 
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_SplitterBarWidth")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(SplitterBarWidthDefault)]
		public int SplitterBarWidth
		{
			get
			{
				return this.splitterBarWidth;
			}
			set
			{
				if ( this.splitterBarWidth == value )
					return;

				// Negative widths are stored as 0, so -3 becomes 0. The equality test above
				// compares the unclamped value. Assigning a negative value while the width is
				// already 0 therefore still dirties elements and raises the notification.
				this.splitterBarWidth = Math.Max( 0, value );								

				this.DirtyChildElements( );
				
				this.NotifyPropChange( PropertyIds.SplitterBarWidth );
			}
		}
		#endregion //SplitterBarWidth

		#region UseDefaultContextMenus

        /// <summary>
        /// Returns or sets a value indicating whether this object creates and shows default context menus.
        /// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_UseDefaultContextMenus")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool UseDefaultContextMenus
		{
			get
			{
				return this.useDefaultContextMenus;
			}
			set
			{
				if ( this.useDefaultContextMenus == value ) 
					return;

				this.useDefaultContextMenus = value;
				
				// Before initialization finishes, only the flag is stored and no menus are built
				// here.
				if ( this.IsInitialized )
					this.InitializeContextMenus();

				this.NotifyPropChange( PropertyIds.UseDefaultContextMenus );
			}
		}


		#endregion // UseDefaultContextMenus

		#region EventManager
        /// <summary>
        /// Returns the <see cref="DockEventManager"/> that handles dispatching events for this control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public DockEventManager EventManager
		{
			get 
			{ 
				// Create event manager on demand
				if ( this.eventManager == null )
					this.eventManager = new DockEventManager(this);

				return this.eventManager; 
			}
		}
		#endregion //EventManager

		#region HostControl
		/// <summary>
		/// A user settable property to associate the host control
		/// </summary>
		[Browsable(false)]
		[DefaultValue( null)]
        public ContainerControl HostControl
		{
			get	{ return this.hostControl; }
			set
			{
				if ( value == this.hostControl )
					return;

				// The component is torn down before the host changes, so nothing stays attached to
				// the old host. Setting null leaves the component uninitialized and unregistered.
				this.UninitializeComponent();

				// The old host is unregistered only after uninitializing, and before the field is
				// overwritten, because afterwards the old reference is gone.
				if ( this.hostControl != null )
					Infragistics.Win.UltraWinDock.DockingAreaManager.UnregisterDockingAreaParent( this.hostControl );
						
				this.hostControl = value;

				if ( this.hostControl != null )
				{
					Infragistics.Win.UltraWinDock.DockingAreaManager.RegisterDockingAreaParent( this.hostControl );
					
					// Before initialization finishes, only the registration happens here. The
					// component itself is not initialized against the new host in this setter.
					if ( this.IsInitialized )
						this.InitializeComponent();
				}
			}
		}
		#endregion - HostControl

		#region CaptionButtonStyle

		/// <summary>
		/// Returns or sets a value that specifies how buttons in <see cref="ControlPane"/> captions are drawn.
		/// </summary>
        [LocalizedDescription("LD_UltraDockManager_P_CaptionButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(UIElementButtonStyle.Default)]
		public UIElementButtonStyle CaptionButtonStyle
		{
			get 
			{ 
				return this.captionButtonStyle; 
			}
			set
			{
				// The equality check runs before validation, so only a changed value is validated.
				if (value == this.captionButtonStyle )
					return;

				if ( !System.Enum.IsDefined( typeof( UIElementButtonStyle ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( UIElementButtonStyle ) );
							
				this.captionButtonStyle = value;

				this.DirtyChildElements();

				// notify listener there was a change in the properties collection
				//
                this.NotifyPropChange(PropertyIds.CaptionButtonStyle);
			}
		}

		/// <summary>
		/// Returns the resolved button style for control pane caption buttons.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable( false )]
		public UIElementButtonStyle CaptionButtonStyleResolved
		{
			get 
			{ 
				UIElementButtonStyle resolvedStyle = this.captionButtonStyle; 

				if ( resolvedStyle == UIElementButtonStyle.Default )
				{
					// The Windows and VC6 caption styles default to XP toolbar buttons. Every
					// other caption style defaults to flat borderless buttons.
					switch ( this.CaptionStyleResolved )
					{
						case CaptionStyle.Windows:
						case CaptionStyle.VC6:
							resolvedStyle = UIElementButtonStyle.WindowsXPToolbarButton;
							break;
						default:
							resolvedStyle = UIElementButtonStyle.FlatBorderless;
							break;
					}
				}

				// An explicitly chosen style is also adjusted for FlatMode, so the resolved value
				// can differ from CaptionButtonStyle.
				return Infragistics.Win.DrawUtility.AdjustedButtonStyle( resolvedStyle, this.FlatMode );
			}
		}

		#endregion // CaptionButtonStyle
		#endregion //Properties
	}
}
