using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The element of a pane in a docking area: it holds the caption and client area of a
	/// control pane, or the laid out panes, splitters and tab row of a group.
	/// </summary>
	public class PaneUIElement : UIElement
	{
		#region Member Variables

		private Rectangle tabRowRect;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the element of the pane.
		/// </summary>
		internal PaneUIElement( UIElement parent, DockablePaneBase pane ) : base( parent )
		{
			this.Context = pane;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The pane the element shows.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.Context as DockablePaneBase; }
		}

		/// <summary>
		/// The rectangle of the tab row of a tab group, or empty.
		/// </summary>
		internal Rectangle TabRowRect
		{
			get { return this.tabRowRect; }
			set { this.tabRowRect = value; }
		}

		#endregion // Properties

		#region Drawing

		/// <summary>
		/// Draws the background of the tab row of a tab group.
		/// </summary>
		protected override void DrawBackColor( Graphics g )
		{
			if ( this.tabRowRect.IsEmpty )
				return;

			using ( Brush brush = new SolidBrush( ControlPaint.Light( SystemColors.Control ) ) )
				g.FillRectangle( brush, this.tabRowRect );

			g.DrawLine( SystemPens.ControlDark, this.tabRowRect.Left, this.tabRowRect.Top, this.tabRowRect.Right, this.tabRowRect.Top );
		}

		#endregion // Drawing
	}
}
