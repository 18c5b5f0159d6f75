using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Cancelable event data of an event about several panes.
	/// </summary>
	public class CancelablePanesEventArgs : CancelEventArgs
	{
		#region Member Variables

		private DockablePaneBase[] panes;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CancelablePanesEventArgs"/>.
		/// </summary>
		/// <param name="panes">The panes.</param>
		public CancelablePanesEventArgs( DockablePaneBase[] panes )
		{
			this.panes = panes;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// The panes the event is about.
		/// </summary>
		public DockablePaneBase[] Panes
		{
			get { return this.panes; }
		}

		#endregion Properties
	}

	/// <summary>
	/// Handles an event that passes a <see cref="CancelablePanesEventArgs"/>.
	/// </summary>
	public delegate void CancelablePanesEventHandler( object sender, CancelablePanesEventArgs e );
}
