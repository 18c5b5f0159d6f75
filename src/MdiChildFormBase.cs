using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The MDI child form that shows a control pane whose IsMdiChild is true.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class MdiChildFormBase : Form
	{
		#region Member Variables

		private DockableControlPane pane;
		private UltraDockManager manager;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the MDI child form of the pane.
		/// </summary>
		public MdiChildFormBase( DockableControlPane pane, UltraDockManager manager )
		{
			this.pane = pane;
			this.manager = manager;
			this.ShowInTaskbar = false;

			if ( pane != null )
				this.Text = pane.TextResolved;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The pane the form shows.
		/// </summary>
		public DockableControlPane Pane
		{
			get { return this.pane; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>Shows the context menu on a right-click of the caption, where Mono shows none.</summary>
		protected override void WndProc( ref Message m )
		{
			const int WM_NCRBUTTONUP = 0x00A5;

			if ( m.Msg == WM_NCRBUTTONUP && this.ContextMenu != null )
				this.ContextMenu.Show( this, this.PointToClient( Control.MousePosition ) );
			else
				base.WndProc( ref m );
		}

		/// <summary>Tells the manager that the active pane may have changed.</summary>
		protected override void OnActivated( EventArgs e )
		{
			base.OnActivated( e );

			if ( this.manager != null )
				this.manager.NotifyPossibleActivePaneChange();
		}

		/// <summary>Closing the form closes its pane instead.</summary>
		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			base.OnClosing( e );

			if ( this.pane != null && this.manager != null && !this.manager.IsDisposing && !this.pane.Closed )
			{
				e.Cancel = true;
				this.pane.ProcessButtonClick( PaneButton.Close );
			}
		}

		#endregion // Base Class Overrides
	}
}
