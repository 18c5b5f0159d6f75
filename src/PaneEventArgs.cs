using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Event data of an event about a pane.
	/// </summary>
	public class PaneEventArgs : EventArgs
	{
		#region Member Variables

		private DockablePaneBase pane;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="PaneEventArgs"/>.
		/// </summary>
		/// <param name="pane">The pane.</param>
		public PaneEventArgs( DockablePaneBase pane )
		{
			this.pane = pane;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// The pane the event is about.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.pane; }
		}

		#endregion Properties
	}

	/// <summary>
	/// Handles an event that passes a <see cref="PaneEventArgs"/>.
	/// </summary>
	public delegate void PaneEventHandler( object sender, PaneEventArgs e );
}
