using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Designer of the <see cref="UltraDockManager"/>: gives a new manager its host, initializes a
	/// loaded one once the host has loaded, removes the pane of a control removed through the host and
	/// tells it when its designer becomes active or inactive and when the selection changes.
	/// </summary>
	public class UltraDockManagerDesigner : ComponentDesigner
	{
		#region Member Variables

		private IDesignerEventService eventService;
		private ISelectionService selectionService;
		private IDesignerHost host;
		private IComponentChangeService changeService;

		#endregion Member Variables

		#region Properties

		private UltraDockManager Manager
		{
			get { return this.Component as UltraDockManager; }
		}

		#endregion Properties

		#region Base Class Overrides

		/// <summary>
		/// Hooks the designer host, the component change service, the designer event service and the
		/// selection service; a new manager gets the root component as its host.
		/// </summary>
		/// <param name="component">The dock manager.</param>
		public override void Initialize( IComponent component )
		{
			base.Initialize( component );

			// A loading host runs the form's code (BeginInit, the panes, HostControl, EndInit), and
			// EndInit leaves the initialization to the designer. A new manager gets the root as its
			// host, as the designer's code then writes HostControl = this, and the setter initializes
			// it; without a container root it is initialized at once.
			this.host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			if ( null != this.host && this.host.Loading )
				this.host.LoadComplete += new EventHandler( this.OnLoadComplete );
			else if ( null != this.host && this.host.RootComponent is ContainerControl )
				this.Manager.HostControl = (ContainerControl)this.host.RootComponent;
			else
				this.Manager.InitializeComponent();

			this.changeService = this.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;
			if ( null != this.changeService )
				this.changeService.ComponentRemoving += new ComponentEventHandler( this.OnComponentRemoving );

			// The IDE raises the active designer change here (Mono's designer host never raises Deactivated).
			this.eventService = this.GetService( typeof( IDesignerEventService ) ) as IDesignerEventService;
			if ( null != this.eventService )
				this.eventService.ActiveDesignerChanged += new ActiveDesignerEventHandler( this.OnActiveDesignerChanged );

			this.selectionService = this.GetService( typeof( ISelectionService ) ) as ISelectionService;
			if ( null != this.selectionService )
				this.selectionService.SelectionChanged += new EventHandler( this.OnSelectionChanged );
		}

		/// <summary>
		/// Unhooks the services.
		/// </summary>
		/// <param name="disposing">True when called from Dispose.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.eventService )
					this.eventService.ActiveDesignerChanged -= new ActiveDesignerEventHandler( this.OnActiveDesignerChanged );

				if ( null != this.selectionService )
					this.selectionService.SelectionChanged -= new EventHandler( this.OnSelectionChanged );

				if ( null != this.host )
					this.host.LoadComplete -= new EventHandler( this.OnLoadComplete );

				if ( null != this.changeService )
					this.changeService.ComponentRemoving -= new ComponentEventHandler( this.OnComponentRemoving );

				this.eventService = null;
				this.selectionService = null;
				this.host = null;
				this.changeService = null;
			}

			base.Dispose( disposing );
		}

		#endregion Base Class Overrides

		#region Event Handlers

		private void OnActiveDesignerChanged( object sender, ActiveDesignerEventArgs e )
		{
			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;

			if ( null == this.Manager || null == host )
				return;

			if ( e.OldDesigner == host )
				this.Manager.DesignerDeactivated();

			if ( e.NewDesigner == host )
				this.Manager.DesignerActivated();
		}

		private void OnLoadComplete( object sender, EventArgs e )
		{
			this.host.LoadComplete -= new EventHandler( this.OnLoadComplete );
			this.Manager.InitializeComponent();
		}

		private void OnComponentRemoving( object sender, ComponentEventArgs e )
		{
			// A control deleted through the host takes its pane with it; removing the pane prunes
			// an emptied dock area.
			Control control = e.Component as Control;
			DockableControlPane pane = null != control ? this.Manager.PaneFromControl( control ) : null;

			if ( null != pane )
				this.Manager.ControlPanes.Remove( pane );
		}

		private void OnSelectionChanged( object sender, EventArgs e )
		{
			if ( null != this.Manager )
				this.Manager.DesignTimeSelectionChanged();
		}

		#endregion Event Handlers
	}
}
