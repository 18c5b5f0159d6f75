using System;
using System.Collections;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Enumerates the dock areas of a <see cref="DockAreasCollection"/>.
	/// </summary>
	public class DockAreaPaneEnumerator : IEnumerator
	{
		#region Member Variables

		private IEnumerator inner;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an enumerator over the dock areas (a snapshot, so the collection may change meanwhile).
		/// </summary>
		internal DockAreaPaneEnumerator( IEnumerable areas )
		{
			this.inner = areas.GetEnumerator();
		}

		#endregion // Constructor

		#region Members

		/// <summary>
		/// The current dock area.
		/// </summary>
		public DockAreaPane Current
		{
			get { return (DockAreaPane)this.inner.Current; }
		}

		object IEnumerator.Current
		{
			get { return this.inner.Current; }
		}

		/// <summary>
		/// Moves to the next dock area; false past the last.
		/// </summary>
		public bool MoveNext()
		{
			return this.inner.MoveNext();
		}

		/// <summary>
		/// Moves before the first dock area.
		/// </summary>
		public void Reset()
		{
			this.inner.Reset();
		}

		#endregion // Members
	}
}
