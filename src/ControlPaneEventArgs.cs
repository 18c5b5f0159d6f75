using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Event data of an event about a control pane.
	/// </summary>
	public class ControlPaneEventArgs : EventArgs
	{
		#region Member Variables

		private DockableControlPane pane;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ControlPaneEventArgs"/>.
		/// </summary>
		/// <param name="pane">The control pane.</param>
		public ControlPaneEventArgs( DockableControlPane pane )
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
	/// Handles an event that passes a <see cref="ControlPaneEventArgs"/>.
	/// </summary>
	public delegate void ControlPaneEventHandler( object sender, ControlPaneEventArgs e );
}
