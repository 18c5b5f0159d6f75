using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The header bar of a pane of a sliding group that is not the open one: clicking it opens
	/// the pane.
	/// </summary>
	public class PaneSlidingGroupUIElement : UIElement
	{
		#region Constants

		private const TextFormatFlags TextFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter |
			TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis;

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Creates the header of the pane.
		/// </summary>
		internal PaneSlidingGroupUIElement( UIElement parent, DockablePaneBase pane ) : base( parent )
		{
			this.Context = pane;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The pane of the header.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.Context as DockablePaneBase; }
		}

		/// <summary>
		/// The full text when the header is too narrow for it.
		/// </summary>
		public override string ToolTipText
		{
			get
			{
				string text = this.Pane.TabTextResolved;
				Control control = this.Control;

				if ( control == null || string.IsNullOrEmpty( text ) )
					return null;

				return TextRenderer.MeasureText( text, control.Font ).Width + 8 > this.Rect.Width ? text : null;
			}
		}

		#endregion // Properties

		#region Drawing

		/// <summary>
		/// Draws a raised bar, lighter while hot-tracked.
		/// </summary>
		protected override void DrawBackColor( Graphics g )
		{
			Rectangle rect = this.Rect;
			UltraDockManager manager = WindowDockingArea.GetManager( this );
			bool hot = manager != null && manager.IsHotTracking( this.Pane, HotTrackPaneArea.SlidingGroup );

			g.FillRectangle( hot ? SystemBrushes.ControlLightLight : SystemBrushes.Control, rect );
			ControlPaint.DrawBorder3D( g, rect, Border3DStyle.Raised );
		}

		/// <summary>
		/// Draws the tab text of the pane, from the start when it does not fit.
		/// </summary>
		protected override void DrawForeground( Graphics g )
		{
			TextFormatFlags flags = this.ToolTipText == null ? TextFlags : TextFlags & ~TextFormatFlags.HorizontalCenter;

			TextRenderer.DrawText( g, this.Pane.TabTextResolved, this.Control.Font, this.Rect, SystemColors.ControlText, flags );
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Opens and activates the pane.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e )
		{
			if ( e.Button != MouseButtons.Left )
				return false;

			PaneTabItemUIElement.SelectPane( this.Pane );
			DragManager.OnMouseDown( this, this.Pane, e );
			return true;
		}

		/// <summary>Drags the pane.</summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			DragManager.OnMouseMove( this, this.Pane, e );
		}

		/// <summary>Drops a dragged pane.</summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			DragManager.OnMouseUp( this, this.Pane, e );
			return true;
		}

		/// <summary>
		/// Shows the full text of a truncated header.
		/// </summary>
		protected override void OnMouseEnter()
		{
			PaneTabItemUIElement.ShowToolTip( this );
		}

		#endregion // Mouse
	}
}
