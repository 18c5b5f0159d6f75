using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Designer of the <see cref="UltraDockManager"/>: tells it when the design surface is
	/// activated or deactivated and when the selection changes.
	/// </summary>
	public class UltraDockManagerDesigner : ComponentDesigner
	{
		#region Member Variables

		private IDesignerHost host;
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
		/// Hooks the designer host and the selection service.
		/// </summary>
		/// <param name="component">The dock manager.</param>
		public override void Initialize( IComponent component )
		{
			base.Initialize( component );

			this.host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			if ( null != this.host )
			{
				this.host.Activated += new EventHandler( this.OnHostActivated );
				this.host.Deactivated += new EventHandler( this.OnHostDeactivated );
			}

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
				if ( null != this.host )
				{
					this.host.Activated -= new EventHandler( this.OnHostActivated );
					this.host.Deactivated -= new EventHandler( this.OnHostDeactivated );
					this.host = null;
				}

				if ( null != this.selectionService )
				{
					this.selectionService.SelectionChanged -= new EventHandler( this.OnSelectionChanged );
					this.selectionService = null;
				}
			}

			base.Dispose( disposing );
		}

		#endregion Base Class Overrides

		#region Event Handlers

		private void OnHostActivated( object sender, EventArgs e )
		{
			if ( null != this.Manager )
				this.Manager.DesignerActivated();
		}

		private void OnHostDeactivated( object sender, EventArgs e )
		{
			if ( null != this.Manager )
				this.Manager.DesignerDeactivated();
		}

		private void OnSelectionChanged( object sender, EventArgs e )
		{
			if ( null != this.Manager )
				this.Manager.DesignTimeSelectionChanged();
		}

		#endregion Event Handlers
	}
}
