using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The container of the control of a <see cref="DockableControlPane"/>: it holds the control,
	/// filled, and tells the manager when focus enters or leaves it.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class DockableWindow : DockControlBase
	{
		#region Member Variables

		private DockableControlPane controlPane;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The pane whose control this window holds.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public DockableControlPane ControlPane
		{
			get { return this.controlPane; }
			set { this.controlPane = value; }
		}

		/// <summary>
		/// The pane whose control this window holds.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public DockablePaneBase Pane
		{
			get { return this.controlPane; }
		}

		#endregion // Properties

		#region Base Class Overrides

		internal override void PositionElements( DockControlUIElement mainElement )
		{
		}

		/// <summary>Fills the window with its controls.</summary>
		protected override void OnLayout( LayoutEventArgs e )
		{
			base.OnLayout( e );

			Rectangle rect = this.DisplayRectangle;

			foreach ( Control control in this.Controls )
			{
				if ( control.Bounds != rect )
					control.Bounds = rect;
			}
		}

		/// <summary>Fills the window with the added control.</summary>
		protected override void OnControlAdded( ControlEventArgs e )
		{
			base.OnControlAdded( e );
			this.PerformLayout();
		}

		/// <summary>Tells the manager, once focus has moved, that the active pane may have changed.</summary>
		protected override void OnEnter( EventArgs e )
		{
			base.OnEnter( e );
			this.NotifyOnceFocusMoved();
		}

		/// <summary>Tells the manager, once focus has moved, that the active pane may have changed.</summary>
		protected override void OnLeave( EventArgs e )
		{
			base.OnLeave( e );
			this.NotifyOnceFocusMoved();
		}

		#endregion // Base Class Overrides

		#region Private Methods

		private void NotifyOnceFocusMoved()
		{
			if ( this.Owner == null )
				return;

			if ( this.IsHandleCreated )
				this.BeginInvoke( new MethodInvoker( this.NotifyActivePaneChange ) );
			else
				this.Owner.NotifyPossibleActivePaneChange();
		}

		private void NotifyActivePaneChange()
		{
			if ( this.Owner != null && !this.IsDisposed )
				this.Owner.NotifyPossibleActivePaneChange();
		}

		#endregion // Private Methods
	}
}
