using System;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The main element of the controls the manager makes: it covers the client area and has
	/// the control lay out its child elements.
	/// </summary>
	internal class DockControlUIElement : ControlUIElementBase
	{
		#region Member Variables

		private Action<DockControlUIElement> positionChildElements;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the main element of the control; the delegate lays out its children.
		/// </summary>
		internal DockControlUIElement( Control control, UltraComponentControlManagerBase component, Action<DockControlUIElement> positionChildElements )
			: base( control, component )
		{
			this.positionChildElements = positionChildElements;
		}

		#endregion // Constructor

		#region PositionChildElements

		/// <summary>
		/// Covers the client area, then lets the control create the children.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.Rect = this.Control.ClientRectangle;
			this.ChildElements.Clear();

			if ( this.positionChildElements != null )
				this.positionChildElements( this );
		}

		#endregion // PositionChildElements
	}
}
