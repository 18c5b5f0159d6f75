using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The MDI child form the manager creates where it has full trust.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class MdiChildForm : MdiChildFormBase
	{
		/// <summary>
		/// Creates the MDI child form of the pane.
		/// </summary>
		public MdiChildForm( DockableControlPane pane, UltraDockManager manager ) : base( pane, manager )
		{
		}
	}
}
