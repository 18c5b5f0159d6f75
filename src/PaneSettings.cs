using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The settings of a pane. A value left at Default is taken from the parent group and then
	/// from the manager's <see cref="UltraDockManager.DefaultPaneSettings"/>
	/// (<see cref="DockablePaneBase.SettingsResolved"/>).
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class PaneSettings : ISerializable, IDeserializationCallback
	{
		#region SettingId

		/// <summary>
		/// The ids of the settings, as reported in <see cref="SubObjectPropChanged"/>.
		/// </summary>
		internal enum SettingId
		{
			AllowClose,
			AllowFloating,
			AllowMaximize,
			AllowMinimize,
			AllowPin,
			ShowCaption,
			TabAppearance,
			Reset
		}

		#endregion // SettingId

		#region Member Variables

		private DefaultableBoolean allowClose;
		private DefaultableBoolean allowFloating;
		private DefaultableBoolean allowMaximize;
		private DefaultableBoolean allowMinimize;
		private DefaultableBoolean allowPin;
		private DefaultableBoolean showCaption;
		private AppearanceHolder tabAppearanceHolder;
		private bool forceSerialization;

		// the settings a resolved instance merges, nearest first
		private PaneSettings[] chain;
		private UltraDockManager manager;
		private bool disposed;

		#endregion // Member Variables

		#region Events

		/// <summary>
		/// Occurs when a setting changes.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		#endregion // Events

		#region Constructors

		/// <summary>
		/// Creates settings that all take their value from elsewhere.
		/// </summary>
		public PaneSettings()
		{
		}

		/// <summary>
		/// Creates the resolved settings of the chain (nearest first); a value Default in all of
		/// them becomes True, but ShowCaption becomes showCaption.
		/// </summary>
		internal PaneSettings( PaneSettings[] chain, bool showCaption )
		{
			this.chain = chain;
			this.allowClose = Resolve( chain, SettingId.AllowClose, true );
			this.allowFloating = Resolve( chain, SettingId.AllowFloating, true );
			this.allowMaximize = Resolve( chain, SettingId.AllowMaximize, true );
			this.allowMinimize = Resolve( chain, SettingId.AllowMinimize, true );
			this.allowPin = Resolve( chain, SettingId.AllowPin, true );
			this.showCaption = Resolve( chain, SettingId.ShowCaption, showCaption );
		}

		/// <summary>
		/// Restores settings written by <see cref="GetObjectData"/>.
		/// </summary>
		protected PaneSettings( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Name == "TabAppearance" )
					this.tabAppearanceHolder = DockablePaneBase.Get( entry, this.tabAppearanceHolder );
				else if ( entry.Name == "ForceSerialization" )
					this.forceSerialization = DockablePaneBase.Get( entry, false );
				else if ( Enum.IsDefined( typeof( SettingId ), entry.Name ) )
				{
					SettingId id = (SettingId)Enum.Parse( typeof( SettingId ), entry.Name );
					this.Get( id ) = DockablePaneBase.Get( entry, DefaultableBoolean.Default );
				}
			}
		}

		/// <summary>
		/// Writes the settings that differ from their defaults.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			for ( SettingId id = SettingId.AllowClose; id <= SettingId.ShowCaption; id++ )
				DockablePaneBase.Put( info, id.ToString(), this.Get( id ), DefaultableBoolean.Default );

			if ( this.tabAppearanceHolder != null && this.tabAppearanceHolder.ShouldSerialize() )
				Utils.SerializeProperty( info, "TabAppearance", this.tabAppearanceHolder );

			DockablePaneBase.Put( info, "ForceSerialization", this.forceSerialization, false );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( this.tabAppearanceHolder != null )
				this.tabAppearanceHolder.SubObjectPropChanged += this.OnTabAppearanceChanged;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Whether the pane may be closed (its close button is enabled).
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowClose
		{
			get { return this.allowClose; }
			set { this.Set( ref this.allowClose, value, SettingId.AllowClose ); }
		}

		/// <summary>
		/// Whether the pane may float.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowFloating
		{
			get { return this.allowFloating; }
			set { this.Set( ref this.allowFloating, value, SettingId.AllowFloating ); }
		}

		/// <summary>
		/// Whether the pane may be maximized within its group.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowMaximize
		{
			get { return this.allowMaximize; }
			set { this.Set( ref this.allowMaximize, value, SettingId.AllowMaximize ); }
		}

		/// <summary>
		/// Whether the pane may be minimized within its group.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowMinimize
		{
			get { return this.allowMinimize; }
			set { this.Set( ref this.allowMinimize, value, SettingId.AllowMinimize ); }
		}

		/// <summary>
		/// Whether the pane may be unpinned (auto-hidden).
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowPin
		{
			get { return this.allowPin; }
			set { this.Set( ref this.allowPin, value, SettingId.AllowPin ); }
		}

		/// <summary>
		/// Whether the pane shows a caption.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean ShowCaption
		{
			get { return this.showCaption; }
			set { this.Set( ref this.showCaption, value, SettingId.ShowCaption ); }
		}

		/// <summary>
		/// The appearance of the pane's tab.
		/// </summary>
		public AppearanceBase TabAppearance
		{
			get { return this.TabAppearanceHolder.Appearance; }
			set { this.TabAppearanceHolder.Appearance = value; }
		}

		/// <summary>
		/// True once a tab appearance has been created or assigned.
		/// </summary>
		[Browsable( false )]
		public bool HasTabAppearance
		{
			get { return this.tabAppearanceHolder != null && this.tabAppearanceHolder.HasAppearance; }
		}

		private AppearanceHolder TabAppearanceHolder
		{
			get
			{
				if ( this.tabAppearanceHolder == null )
				{
					this.tabAppearanceHolder = new AppearanceHolder();
					this.tabAppearanceHolder.SubObjectPropChanged += this.OnTabAppearanceChanged;
				}

				return this.tabAppearanceHolder;
			}
		}

		/// <summary>
		/// True when the settings are written even though they hold only defaults.
		/// </summary>
		[Browsable( false )]
		public bool ForceSerialization
		{
			get { return this.forceSerialization; }
			set { this.forceSerialization = value; }
		}

		/// <summary>
		/// True after <see cref="Dispose"/>.
		/// </summary>
		[Browsable( false )]
		public bool Disposed
		{
			get { return this.disposed; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Binds the settings to a manager.
		/// </summary>
		public void InitControl( UltraDockManager manager )
		{
			this.manager = manager;
		}

		/// <summary>
		/// True when any setting differs from its default.
		/// </summary>
		public bool ShouldSerialize()
		{
			return this.allowClose != DefaultableBoolean.Default ||
				this.allowFloating != DefaultableBoolean.Default ||
				this.allowMaximize != DefaultableBoolean.Default ||
				this.allowMinimize != DefaultableBoolean.Default ||
				this.allowPin != DefaultableBoolean.Default ||
				this.showCaption != DefaultableBoolean.Default ||
				( this.tabAppearanceHolder != null && this.tabAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Sets every setting back to its default.
		/// </summary>
		public void Reset()
		{
			this.allowClose = this.allowFloating = this.allowMaximize = DefaultableBoolean.Default;
			this.allowMinimize = this.allowPin = this.showCaption = DefaultableBoolean.Default;

			if ( this.tabAppearanceHolder != null )
				this.tabAppearanceHolder.Reset();

			this.NotifyPropChange( SettingId.Reset, null );
		}

		/// <summary>
		/// Copies the settings of source (a null source resets them).
		/// </summary>
		public void InitializeFrom( PaneSettings source )
		{
			if ( source == null )
			{
				this.Reset();
				return;
			}

			this.allowClose = source.allowClose;
			this.allowFloating = source.allowFloating;
			this.allowMaximize = source.allowMaximize;
			this.allowMinimize = source.allowMinimize;
			this.allowPin = source.allowPin;
			this.showCaption = source.showCaption;

			if ( source.HasTabAppearance )
				this.TabAppearance = source.TabAppearance;
			else if ( this.tabAppearanceHolder != null )
				this.tabAppearanceHolder.Reset();

			this.NotifyPropChange( SettingId.Reset, null );
		}

		/// <summary>
		/// Merges the tab appearances of these settings (for resolved settings: of each settings
		/// object they come from, nearest first) into appData.
		/// </summary>
		public void ResolveTabAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, TabState tabState, bool unpinnedTab )
		{
			PaneSettings[] sources = this.chain != null ? this.chain : new PaneSettings[] { this };

			foreach ( PaneSettings settings in sources )
			{
				if ( settings.HasTabAppearance )
					settings.TabAppearance.MergeData( ref appData, ref requestedProps );
			}
		}

		/// <summary>
		/// Unhooks the settings from their appearance.
		/// </summary>
		public void Dispose()
		{
			if ( this.tabAppearanceHolder != null )
				this.tabAppearanceHolder.SubObjectPropChanged -= this.OnTabAppearanceChanged;

			this.disposed = true;
		}

		private static DefaultableBoolean Resolve( PaneSettings[] chain, SettingId id, bool defaultValue )
		{
			foreach ( PaneSettings settings in chain )
			{
				DefaultableBoolean value = settings.Get( id );

				if ( value != DefaultableBoolean.Default )
					return value;
			}

			return defaultValue ? DefaultableBoolean.True : DefaultableBoolean.False;
		}

		private ref DefaultableBoolean Get( SettingId id )
		{
			switch ( id )
			{
				case SettingId.AllowClose: return ref this.allowClose;
				case SettingId.AllowFloating: return ref this.allowFloating;
				case SettingId.AllowMaximize: return ref this.allowMaximize;
				case SettingId.AllowMinimize: return ref this.allowMinimize;
				case SettingId.AllowPin: return ref this.allowPin;
				default: return ref this.showCaption;
			}
		}

		private void Set( ref DefaultableBoolean field, DefaultableBoolean value, SettingId id )
		{
			if ( field == value )
				return;

			if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
				throw new InvalidEnumArgumentException( id.ToString(), (int)value, typeof( DefaultableBoolean ) );

			field = value;
			this.NotifyPropChange( id, null );
		}

		private void OnTabAppearanceChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( SettingId.TabAppearance, propChange );
		}

		private void NotifyPropChange( SettingId id, PropChangeInfo trigger )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( handler != null )
				handler( new PropChangeInfo( this, id, trigger ) );
		}

		#endregion // Methods
	}
}
