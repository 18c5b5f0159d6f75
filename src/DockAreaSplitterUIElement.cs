/*
 * Resizes a side-docked area by drag: BeginDrag records its width or height, and each ApplyDrag
 * sets the extent to that start plus the whole drag offset, clamped.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The splitter bar on the inner edge of a side-docked area: dragging it resizes the area.
	/// </summary>
	public class DockAreaSplitterUIElement : PaneSplitterUIElementBase
	{
		#region Member Variables

		private int startExtent;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the splitter of the docking area.
		/// </summary>
		internal DockAreaSplitterUIElement( UIElement parent, WindowDockingArea dockingArea ) : base( parent, dockingArea )
		{
			this.Context = dockingArea.DockAreaPane;
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override bool IsVertical
		{
			get { return this.DockingArea.Dock == DockStyle.Left || this.DockingArea.Dock == DockStyle.Right; }
		}

		internal override DockablePaneBase[] Panes
		{
			get { return new DockablePaneBase[] { this.DockingArea.DockAreaPane }; }
		}

		internal override void BeginDrag()
		{
			// Left and right areas resize by width, top and bottom ones by height.
			this.startExtent = this.IsVertical ? this.DockingArea.Width : this.DockingArea.Height;
		}

		internal override void ApplyDrag( int delta )
		{
			WindowDockingArea area = this.DockingArea;
			DockStyle dock = area.Dock;
			// Dragging toward the host's centre grows the area: width 200 dragged +30 gives 230
			// when docked left, 170 when docked right.
			int extent = this.startExtent + ( dock == DockStyle.Left || dock == DockStyle.Top ? delta : -delta );
			// With no parent there is no upper limit; otherwise 20 pixels of the host stay free.
			int maximum = area.Parent == null ? extent : ( this.IsVertical ? area.Parent.ClientSize.Width : area.Parent.ClientSize.Height ) - 20;
			int minimum = area.Owner != null ? area.Owner.SplitterBarWidth + WindowDockingArea.GetCaptionHeight( area, area.Owner ) : 20;

			// The minimum is applied last, so it wins when above the maximum.
			area.SetDockedExtent( Math.Max( minimum, Math.Min( extent, maximum ) ) );
		}

		#endregion // Base Class Overrides
	}
}
