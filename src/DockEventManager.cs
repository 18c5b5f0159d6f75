using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Keeps count of the <see cref="UltraDockManager"/> events in progress, so that an event is
	/// not raised again from inside its own handlers.
	/// </summary>
	public class DockEventManager
	{
		#region Member Variables

		private UltraDockManager manager;
		private int[] inProgress = new int[ Enum.GetValues( typeof( DockManagerEventIds ) ).Length ];

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the event manager of the specified dock manager.
		/// </summary>
		public DockEventManager( UltraDockManager manager )
		{
			this.manager = manager;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The dock manager whose events this object tracks.
		/// </summary>
		public UltraDockManager Manager
		{
			get { return this.manager; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// True when the event is not already being raised.
		/// </summary>
		public bool CanFireEvent( DockManagerEventIds id )
		{
			return !this.InProgress( id );
		}

		/// <summary>
		/// True while the event is being raised.
		/// </summary>
		public bool InProgress( DockManagerEventIds id )
		{
			int index = (int)id;

			return index >= 0 && index < this.inProgress.Length && this.inProgress[ index ] > 0;
		}

		/// <summary>
		/// Marks the event as being raised.
		/// </summary>
		public void IncrementInProgress( DockManagerEventIds id )
		{
			int index = (int)id;

			if ( index >= 0 && index < this.inProgress.Length )
				this.inProgress[ index ]++;
		}

		/// <summary>
		/// Marks the end of one raising of the event.
		/// </summary>
		public void DecrementInProgress( DockManagerEventIds id )
		{
			int index = (int)id;

			if ( index >= 0 && index < this.inProgress.Length && this.inProgress[ index ] > 0 )
				this.inProgress[ index ]--;
		}

		#endregion // Methods
	}
}
