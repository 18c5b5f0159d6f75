using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Cancelable event data of an event about a control pane.
	/// </summary>
	public class CancelableControlPaneEventArgs : CancelEventArgs
	{
		#region Member Variables

		private DockableControlPane pane;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CancelableControlPaneEventArgs"/>.
		/// </summary>
		/// <param name="pane">The control pane.</param>
		public CancelableControlPaneEventArgs( DockableControlPane pane )
		{
			this.pane = pane;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// The control pane the event is about.
		/// </summary>
		public DockableControlPane Pane
		{
			get { return this.pane; }
		}

		#endregion Properties
	}

	/// <summary>
	/// Handles an event that passes a <see cref="CancelableControlPaneEventArgs"/>.
	/// </summary>
	public delegate void CancelableControlPaneEventHandler( object sender, CancelableControlPaneEventArgs e );
}
