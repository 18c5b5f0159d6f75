using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Event data of an event about several panes, such as the panes beside a splitter bar.
	/// </summary>
	public class PanesEventArgs : EventArgs
	{
		#region Member Variables

		private DockablePaneBase[] panes;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="PanesEventArgs"/>.
		/// </summary>
		/// <param name="panes">The panes.</param>
		public PanesEventArgs( DockablePaneBase[] panes )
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
	/// Handles an event that passes a <see cref="PanesEventArgs"/>.
	/// </summary>
	public delegate void PanesEventHandler( object sender, PanesEventArgs e );
}
