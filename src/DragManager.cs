using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Drives the dragging of panes with the mouse: a press on a caption or tab makes a drag
	/// pending, moving past the system drag size starts it (BeforeDockChangeStart, cancelable),
	/// the drag window then shows where the pane would land, and the release drops it there:
	/// docked on a side of the host near its edge, into the group of a pane under the pointer,
	/// or floating. Escape cancels.
	/// </summary>
	internal class DragManager : IMessageFilter
	{
		#region Constants

		private const int EdgeSize = 24;
		private const int OutlineWidth = 4;
		private const int WM_KEYDOWN = 0x100;

		#endregion // Constants

		#region Nested Types

		private enum DropKind { None, Side, Group, Float }

		/// <summary>Where a drop at a point puts the pane, and the screen rectangle it would take.</summary>
		private struct DropTarget
		{
			internal DropKind Kind;
			internal DockedSide Side;
			internal DockableGroupPane Group;
			internal int Index;
			internal Rectangle Rect;
		}

		#endregion // Nested Types

		#region Member Variables

		private UltraDockManager manager;
		private DockablePaneBase dragPane;
		private DockablePaneBase sourcePane;
		private DockablePaneBase previousActivePane;
		private bool isDragging;
		private bool isDragPending;
		private Point startPoint;
		private Point lastPoint;
		private Rectangle startRect;
		private DragWindow[] windows;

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

		#region Mouse

		/// <summary>
		/// The screen point of a mouse event an element received; the caption of a floating
		/// window hangs under the window's docking area but gets the window's mouse.
		/// </summary>
		private static Point ToScreen( UIElement element, MouseEventArgs e )
		{
			Control control = element.Control;

			if ( element.Context is DockAreaPane && control.Parent is FloatingWindowContainer )
				control = control.Parent;

			return control.PointToScreen( e.Location );
		}

		/// <summary>
		/// A left press on the caption or tab of a pane: a drag is pending.
		/// </summary>
		internal static void OnMouseDown( UIElement element, DockablePaneBase pane, MouseEventArgs e )
		{
			UltraDockManager manager = pane != null ? pane.Manager : null;

			if ( manager == null || manager.IsDesignMode || pane.IsUnpinned || pane.DockedState == DockedState.None || element.Control == null )
				return;

			DragManager drag = manager.DragManager;

			drag.Cancel();
			drag.manager = manager;
			drag.dragPane = drag.sourcePane = pane;
			drag.previousActivePane = manager.ActivePane;
			drag.startPoint = ToScreen( element, e );
			drag.startRect = GetScreenRect( pane );
			drag.isDragPending = true;
		}

		/// <summary>
		/// A move with the button down: starts the drag once past the drag size, then shows
		/// where the pane would land.
		/// </summary>
		internal static void OnMouseMove( UIElement element, DockablePaneBase pane, MouseEventArgs e )
		{
			DragManager drag = pane != null && pane.Manager != null ? pane.Manager.DragManager : null;

			if ( drag == null || drag.dragPane != pane || !( drag.isDragPending || drag.isDragging ) )
				return;

			Point point = ToScreen( element, e );
			Size size = SystemInformation.DragSize;

			if ( drag.isDragPending )
			{
				if ( Math.Abs( point.X - drag.startPoint.X ) <= size.Width / 2 && Math.Abs( point.Y - drag.startPoint.Y ) <= size.Height / 2 )
					return;

				if ( !drag.StartDrag() )
					return;
			}

			drag.lastPoint = point;
			drag.ShowDragWindow( drag.GetDropTarget( point ).Rect );
		}

		/// <summary>
		/// The release: drops a dragged pane where the last move took the pointer (the release
		/// itself may come with the position over the drag window) and activates it; a pending
		/// drag just ends.
		/// </summary>
		internal static void OnMouseUp( UIElement element, DockablePaneBase pane, MouseEventArgs e )
		{
			DragManager drag = pane != null && pane.Manager != null ? pane.Manager.DragManager : null;

			if ( drag == null || drag.dragPane != pane )
				return;

			if ( !drag.isDragging )
			{
				drag.Cancel();
				return;
			}

			DropTarget target = drag.GetDropTarget( drag.lastPoint );
			UltraDockManager manager = drag.manager;

			drag.Cancel();
			Drop( manager, pane, target );
			manager.AfterDragChange();
			pane.Activate();
		}

		#endregion // Mouse

		#region Drag

		/// <summary>
		/// Starts the drag unless BeforeDockChangeStart cancels it.
		/// </summary>
		private bool StartDrag()
		{
			CancelablePaneEventArgs e = new CancelablePaneEventArgs( this.dragPane );

			this.isDragPending = false;
			this.manager.FireEvent( DockManagerEventIds.BeforeDockChangeStart, e );

			if ( e.Cancel || this.manager == null )
			{
				this.Cancel();
				return false;
			}

			this.isDragging = true;
			Application.AddMessageFilter( this );
			return true;
		}

		/// <summary>
		/// Ends a pending or running drag without dropping: the layout stays as it was.
		/// </summary>
		internal void Cancel()
		{
			if ( this.windows != null )
			{
				foreach ( DragWindow window in this.windows )
					window.Dispose();
			}

			if ( this.isDragging )
				Application.RemoveMessageFilter( this );

			DockablePaneBase pane = this.dragPane;

			this.windows = null;
			this.isDragging = this.isDragPending = false;
			this.dragPane = this.sourcePane = this.previousActivePane = null;
			this.manager = null;

			// the captions lose the active look the drag gave them
			DockControlBase control = pane != null ? pane.ContainingControl : null;

			if ( control != null )
				control.Invalidate( true );
		}

		/// <summary>
		/// Escape cancels the drag.
		/// </summary>
		bool IMessageFilter.PreFilterMessage( ref Message m )
		{
			if ( !this.isDragging || m.Msg != WM_KEYDOWN || ( (Keys)(int)m.WParam & Keys.KeyCode ) != Keys.Escape )
				return false;

			this.Cancel();
			return true;
		}

		/// <summary>
		/// Shows the drag window over the rectangle: a window of DragWindowColor at
		/// DragWindowOpacity, or for the Outline style a frame of four thin windows.
		/// </summary>
		private void ShowDragWindow( Rectangle rect )
		{
			bool outline = this.manager.DragWindowStyleResolved == DragWindowStyle.Outline;

			if ( this.windows == null )
			{
				this.windows = new DragWindow[ outline ? 4 : 1 ];

				for ( int i = 0; i < this.windows.Length; i++ )
					this.windows[ i ] = new DragWindow( outline, this.manager.DragWindowColor, this.manager.DragWindowOpacity );
			}

			if ( rect.Width <= 0 || rect.Height <= 0 )
			{
				foreach ( DragWindow window in this.windows )
					window.Visible = false;

				return;
			}

			if ( !outline )
			{
				this.windows[ 0 ].Place( rect );
				return;
			}

			int w = Math.Min( OutlineWidth, Math.Min( rect.Width, rect.Height ) / 2 + 1 );

			this.windows[ 0 ].Place( new Rectangle( rect.X, rect.Y, rect.Width, w ) );
			this.windows[ 1 ].Place( new Rectangle( rect.X, rect.Bottom - w, rect.Width, w ) );
			this.windows[ 2 ].Place( new Rectangle( rect.X, rect.Y, w, rect.Height ) );
			this.windows[ 3 ].Place( new Rectangle( rect.Right - w, rect.Y, w, rect.Height ) );
		}

		#endregion // Drag

		#region Drop Targets

		/// <summary>
		/// The screen rectangle the pane takes now.
		/// </summary>
		private static Rectangle GetScreenRect( DockablePaneBase pane )
		{
			DockControlBase control = pane.ContainingControl;

			if ( control == null || control.IsDisposed )
				return new Rectangle( Control.MousePosition, pane.Size );

			if ( pane is DockAreaPane )
				return control.Parent is FloatingWindowContainer ? control.Parent.Bounds : control.RectangleToScreen( control.ClientRectangle );

			UIElement element = pane.Element;

			return control.RectangleToScreen( element != null ? element.Rect : control.ClientRectangle );
		}

		/// <summary>
		/// The docking area under the screen point (floating windows first), leaving out the one
		/// of a dragged dock area.
		/// </summary>
		private WindowDockingArea AreaFromPoint( Point point )
		{
			foreach ( FloatingWindowContainer window in this.manager.FloatingWindows )
			{
				if ( window.Visible && window.DockAreaPane != this.dragPane && window.Bounds.Contains( point ) )
					return window.DockingArea;
			}

			foreach ( WindowDockingArea area in this.manager.WindowDockingAreas )
			{
				if ( area.Visible && !area.IsDisposed && area.DockAreaPane != this.dragPane && !( area.Parent is FloatingWindowContainer ) &&
					area.RectangleToScreen( area.ClientRectangle ).Contains( point ) )
					return area;
			}

			return null;
		}

		/// <summary>
		/// Where a drop at the screen point puts the dragged pane: over the tab row, a tab or
		/// the caption of a pane in a tab group (or a floating window's caption), into that
		/// group; near an edge of the host, docked on that side; over the rest of a pane,
		/// beside it in its group; elsewhere floating, moved as far as the pointer moved.
		/// </summary>
		private DropTarget GetDropTarget( Point point )
		{
			DropTarget target = new DropTarget();
			WindowDockingArea area = this.AreaFromPoint( point );
			UIElement element = area != null ? area.MainUIElement.ElementFromPoint( area.PointToClient( point ) ) : null;
			Control host = this.manager.HostControl;
			Rectangle hostRect = host != null ? host.RectangleToScreen( host.ClientRectangle ) : Rectangle.Empty;

			// the caption or frame of a floating window: its dock area
			if ( element == null && area != null )
			{
				target.Kind = DropKind.Group;
				target.Group = area.DockAreaPane;
				target.Index = area.DockAreaPane.Panes.Count;
				target.Rect = area.Parent.Bounds;
				return target;
			}

			if ( ( element is PaneTabItemUIElement || element is PaneCaptionUIElement || element is Infragistics.Win.UltraWinTabs.TabRowUIElement ) &&
				this.SetGroupTarget( ref target, element, point, true ) )
				return target;

			if ( hostRect.Contains( point ) && !Rectangle.Inflate( hostRect, -EdgeSize, -EdgeSize ).Contains( point ) )
			{
				int[] distances = { point.X - hostRect.Left, hostRect.Right - 1 - point.X, point.Y - hostRect.Top, hostRect.Bottom - 1 - point.Y };
				int side = Array.IndexOf( distances, Math.Min( Math.Min( distances[ 0 ], distances[ 1 ] ), Math.Min( distances[ 2 ], distances[ 3 ] ) ) );
				bool vertical = side < 2;
				int extent = Math.Max( 40, Math.Min( vertical ? this.startRect.Width : this.startRect.Height, ( vertical ? hostRect.Width : hostRect.Height ) / 2 ) );

				target.Kind = DropKind.Side;
				target.Side = (DockedSide)side;
				target.Rect = hostRect;

				if ( vertical )
					target.Rect.Width = extent;
				else
					target.Rect.Height = extent;

				if ( side == 1 )
					target.Rect.X = hostRect.Right - extent;
				else if ( side == 3 )
					target.Rect.Y = hostRect.Bottom - extent;

				return target;
			}

			if ( element != null && ( this.SetGroupTarget( ref target, element, point, false ) || this.IsOwnPane( element ) ) )
				return target;

			if ( !( this.dragPane is DockAreaPane ) && this.dragPane.SettingsResolved != null && this.dragPane.SettingsResolved.AllowFloating == DefaultableBoolean.False )
				return target;

			target.Kind = DropKind.Float;
			target.Rect = this.startRect;
			target.Rect.Offset( point.X - this.startPoint.X, point.Y - this.startPoint.Y );
			return target;
		}

		/// <summary>
		/// True when the element shows the dragged pane or a pane inside it.
		/// </summary>
		private bool IsOwnPane( UIElement element )
		{
			for ( DockablePaneBase pane = element.GetContext( typeof( DockablePaneBase ), true ) as DockablePaneBase; pane != null; pane = pane.Parent )
			{
				if ( pane == this.dragPane )
					return true;
			}

			return false;
		}

		/// <summary>
		/// The screen rectangle of the element of the pane that the element is in, or empty.
		/// </summary>
		private static Rectangle GetElementRect( UIElement element, DockablePaneBase pane )
		{
			for ( ; element != null; element = element.Parent )
			{
				if ( element is PaneUIElement && ( (PaneUIElement)element ).Pane == pane )
					return element.Control.RectangleToScreen( element.Rect );
			}

			return Rectangle.Empty;
		}

		/// <summary>
		/// Targets the group of the pane the element shows (the group itself for a tab row):
		/// a tab or sliding group at the place of the tab or header, else at its end; a split
		/// group (not asTab) beside the pane, on the side of the pointer.
		/// </summary>
		private bool SetGroupTarget( ref DropTarget target, UIElement element, Point point, bool asTab )
		{
			DockablePaneBase pane = element.GetContext( typeof( DockablePaneBase ), true ) as DockablePaneBase;
			DockableGroupPane group = pane as DockableGroupPane;

			if ( pane == null || this.IsOwnPane( element ) )
				return false;

			if ( group == null )
				group = pane.Parent;
			else
				pane = null;

			if ( group == null )
				return false;

			bool split = group.ChildPaneStyle == ChildPaneStyle.HorizontalSplit || group.ChildPaneStyle == ChildPaneStyle.VerticalSplit;
			Rectangle rect = GetElementRect( element, split && pane != null ? pane : group );

			target.Index = group.Panes.Count;

			if ( split && pane != null )
			{
				if ( asTab )
					return false;

				bool horizontal = group.ChildPaneStyle == ChildPaneStyle.HorizontalSplit;
				bool after = horizontal ? point.X > rect.X + rect.Width / 2 : point.Y > rect.Y + rect.Height / 2;

				if ( horizontal )
					rect.Width /= 2;
				else
					rect.Height /= 2;

				if ( after )
					rect.Offset( horizontal ? rect.Width : 0, horizontal ? 0 : rect.Height );

				target.Index = group.Panes.IndexOf( pane ) + ( after ? 1 : 0 );
			}
			else if ( element is PaneTabItemUIElement || element is PaneSlidingGroupUIElement )
				target.Index = group.Panes.IndexOf( pane );

			target.Kind = DropKind.Group;
			target.Group = group;
			target.Rect = rect;
			return true;
		}

		#endregion // Drop Targets

		#region Drop

		/// <summary>
		/// Puts the pane where the target says, between BeforeDockChange (cancelable) and
		/// AfterDockChange; a floating window dropped elsewhere just moves.
		/// </summary>
		private static void Drop( UltraDockManager manager, DockablePaneBase pane, DropTarget target )
		{
			if ( target.Kind == DropKind.None )
				return;

			if ( target.Kind == DropKind.Float && pane is DockAreaPane )
			{
				( (DockAreaPane)pane ).FloatingLocation = target.Rect.Location;
				return;
			}

			DockedLocation location = target.Kind == DropKind.Float ? DockedLocation.Floating
				: target.Kind == DropKind.Side ? DockAreaPane.DockedSideToDockedLocation( target.Side )
				: target.Group.DockAreaPane.DockedLocation;
			BeforeDockChangeEventArgs e = new BeforeDockChangeEventArgs( pane, location );

			manager.FireEvent( DockManagerEventIds.BeforeDockChange, e );

			if ( e.Cancel )
				return;

			switch ( target.Kind )
			{
				case DropKind.Float:
					manager.FloatPane( pane, false, target.Rect );
					break;
				case DropKind.Side:
					pane.StoreCurrentIndexes();
					manager.DockPane( pane, target.Side, 0, target.Rect.Size );
					break;
				default:
					int index = target.Index;

					if ( pane.Parent == target.Group && target.Group.Panes.IndexOf( pane ) < index )
						index--;

					manager.RepositionPane( pane, target.Group, index, target.Group.ChildPaneStyle == ChildPaneStyle.TabGroup, true );

					if ( target.Group.ChildPaneStyle == ChildPaneStyle.TabGroup && pane is DockableControlPane )
						target.Group.SelectedTabPane = pane;
					break;
			}

			manager.FireEvent( DockManagerEventIds.AfterDockChange, new PaneEventArgs( pane ) );
		}

		#endregion // Drop
	}
}
