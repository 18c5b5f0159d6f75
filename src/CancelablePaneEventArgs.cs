using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Cancelable event data of an event about a pane.
	/// </summary>
	public class CancelablePaneEventArgs : CancelEventArgs
	{
		#region Member Variables

		private DockablePaneBase pane;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CancelablePaneEventArgs"/>.
		/// </summary>
		/// <param name="pane">The pane.</param>
		public CancelablePaneEventArgs( DockablePaneBase pane )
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
	/// Handles an event that passes a <see cref="CancelablePaneEventArgs"/>.
	/// </summary>
	public delegate void CancelablePaneEventHandler( object sender, CancelablePaneEventArgs e );
}
