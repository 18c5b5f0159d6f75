namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Event data of an event about a caption button of a pane.
	/// </summary>
	public class PaneButtonEventArgs : PaneEventArgs
	{
		#region Member Variables

		private PaneButton button;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="PaneButtonEventArgs"/>.
		/// </summary>
		/// <param name="pane">The pane.</param>
		/// <param name="button">The caption button.</param>
		public PaneButtonEventArgs( DockablePaneBase pane, PaneButton button ) : base( pane )
		{
			this.button = button;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// The caption button that was clicked.
		/// </summary>
		public PaneButton Button
		{
			get { return this.button; }
		}

		#endregion Properties
	}

	/// <summary>
	/// Handles an event that passes a <see cref="PaneButtonEventArgs"/>.
	/// </summary>
	public delegate void PaneButtonEventHandler( object sender, PaneButtonEventArgs e );
}
