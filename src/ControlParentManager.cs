using System;
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Watches the parent chain of a control and reports when any link of it changes.
	/// </summary>
	internal class ControlParentManager
	{
		#region Member Variables

		private Control control;
		private ArrayList hooked = new ArrayList();

		#endregion // Member Variables

		#region Events

		/// <summary>
		/// Raised when the control or one of its ancestors gets another parent.
		/// </summary>
		internal event ControlEventHandler ParentChainChanged;

		#endregion // Events

		#region Initialize

		/// <summary>
		/// Starts watching the parent chain of the control.
		/// </summary>
		internal void Initialize( Control control )
		{
			this.Clear();
			this.control = control;
			this.Hook();
		}

		#endregion // Initialize

		#region Clear

		/// <summary>
		/// Stops watching.
		/// </summary>
		internal void Clear()
		{
			foreach ( Control c in this.hooked )
				c.ParentChanged -= new EventHandler( this.OnParentChanged );

			this.hooked.Clear();
			this.control = null;
		}

		#endregion // Clear

		#region Private Methods

		private void Hook()
		{
			for ( Control c = this.control; c != null; c = c.Parent )
			{
				c.ParentChanged += new EventHandler( this.OnParentChanged );
				this.hooked.Add( c );
			}
		}

		private void OnParentChanged( object sender, EventArgs e )
		{
			Control c = this.control;

			this.Clear();
			this.control = c;
			this.Hook();

			if ( this.ParentChainChanged != null && c != null )
				this.ParentChainChanged( this, new ControlEventArgs( c ) );
		}

		#endregion // Private Methods
	}
}
