using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Designer of the <see cref="UltraDockManager"/>: tells it when its designer becomes active or
	/// inactive and when the selection changes.
	/// </summary>
	public class UltraDockManagerDesigner : ComponentDesigner
	{
		#region Member Variables

		private IDesignerEventService eventService;
		private ISelectionService selectionService;

		#endregion Member Variables

		#region Properties

		private UltraDockManager Manager
		{
			get { return this.Component as UltraDockManager; }
		}

		#endregion Properties

		#region Base Class Overrides

		/// <summary>
		/// Hooks the designer event service and the selection service.
		/// </summary>
		/// <param name="component">The dock manager.</param>
		public override void Initialize( IComponent component )
		{
			base.Initialize( component );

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

				this.eventService = null;
				this.selectionService = null;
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

		private void OnSelectionChanged( object sender, EventArgs e )
		{
			if ( null != this.Manager )
				this.Manager.DesignTimeSelectionChanged();
		}

		#endregion Event Handlers
	}
}
