using System;
using System.Collections;
using System.Drawing;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The splitter bar between two panes of a split group: dragging it moves space from one
	/// pane to the other.
	/// </summary>
	public class PaneSplitterUIElement : PaneSplitterUIElementBase
	{
		#region Member Variables

		private ArrayList panes;
		private int[] extents;
		private int[] startExtents;
		private int index;
		private bool horizontal;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a splitter of the group.
		/// </summary>
		internal PaneSplitterUIElement( UIElement parent, WindowDockingArea dockingArea, DockableGroupPane group ) : base( parent, dockingArea )
		{
			this.Context = group;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Sets the shown panes of the group, their laid out extents and the index of the pane
		/// before the splitter.
		/// </summary>
		internal void Initialize( ArrayList panes, int[] extents, int index, bool horizontal )
		{
			this.panes = panes;
			this.extents = extents;
			this.index = index;
			this.horizontal = horizontal;
		}

		#endregion // Methods

		#region Base Class Overrides

		internal override bool IsVertical
		{
			get { return this.horizontal; }
		}

		internal override DockablePaneBase[] Panes
		{
			get { return new DockablePaneBase[] { (DockablePaneBase)this.panes[ this.index ], (DockablePaneBase)this.panes[ this.index + 1 ] }; }
		}

		internal override void BeginDrag()
		{
			this.startExtents = (int[])this.extents.Clone();
		}

		internal override void ApplyDrag( int delta )
		{
			WindowDockingArea area = this.DockingArea;
			int minimum = WindowDockingArea.GetCaptionHeight( area, area.Owner ) + 4;
			int before = this.startExtents[ this.index ];
			int after = this.startExtents[ this.index + 1 ];

			delta = Math.Max( delta, Math.Min( 0, minimum - before ) );
			delta = Math.Min( delta, Math.Max( 0, after - minimum ) );

			for ( int i = 0; i < this.panes.Count; i++ )
			{
				DockablePaneBase pane = (DockablePaneBase)this.panes[ i ];
				int extent = this.startExtents[ i ] + ( i == this.index ? delta : i == this.index + 1 ? -delta : 0 );
				Size size = pane.Size;

				if ( this.horizontal )
					size.Width = extent;
				else
					size.Height = extent;

				pane.Size = size;
			}

			area.DirtyElements();
		}

		#endregion // Base Class Overrides
	}
}
