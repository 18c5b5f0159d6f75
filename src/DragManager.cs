using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Drives the dragging of panes with the mouse.
	/// </summary>
	internal class DragManager
	{
		#region Member Variables

		private DockablePaneBase dragPane;
		private DockablePaneBase sourcePane;
		private DockablePaneBase previousActivePane;
		private bool isDragging;
		private bool isDragPending;

		#endregion // Member Variables

		#region Properties

		/// <summary>True while a pane is being dragged.</summary>
		internal bool IsDragging { get { return this.isDragging; } }

		/// <summary>True while the mouse is down on a pane but has not moved far enough to drag.</summary>
		internal bool IsDragPending { get { return this.isDragPending; } }

		/// <summary>The pane being dragged.</summary>
		internal DockablePaneBase DragPane { get { return this.dragPane; } }

		/// <summary>The pane the drag started from.</summary>
		internal DockablePaneBase SourcePane { get { return this.sourcePane; } }

		/// <summary>The pane that was active when the drag started.</summary>
		internal DockablePaneBase PreviousActivePane { get { return this.previousActivePane; } }

		#endregion // Properties
	}
}
