namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Cancelable event data of the BeforeDockChange event: the pane and where it is about to go.
	/// </summary>
	public class BeforeDockChangeEventArgs : CancelablePaneEventArgs
	{
		#region Member Variables

		private DockedLocation proposedPosition;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="BeforeDockChangeEventArgs"/>.
		/// </summary>
		/// <param name="pane">The pane.</param>
		/// <param name="proposedPosition">The location the pane is about to take.</param>
		public BeforeDockChangeEventArgs( DockablePaneBase pane, DockedLocation proposedPosition ) : base( pane )
		{
			this.proposedPosition = proposedPosition;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// The location the pane is about to take.
		/// </summary>
		public DockedLocation ProposedPosition
		{
			get { return this.proposedPosition; }
		}

		#endregion Properties
	}

	/// <summary>
	/// Handles an event that passes a <see cref="BeforeDockChangeEventArgs"/>.
	/// </summary>
	public delegate void BeforeDockChangeEventHandler( object sender, BeforeDockChangeEventArgs e );
}
