using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Base of the splitter bars of a docking area: dragging one resizes what it separates,
	/// between the BeforeSplitterDrag (cancelable) and AfterSplitterDrag events.
	/// </summary>
	public abstract class PaneSplitterUIElementBase : UIElement
	{
		#region Member Variables

		private WindowDockingArea dockingArea;
		private bool isDragging;
		private Point dragStart;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a splitter of the docking area.
		/// </summary>
		internal PaneSplitterUIElementBase( UIElement parent, WindowDockingArea dockingArea ) : base( parent )
		{
			this.dockingArea = dockingArea;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The docking area the splitter is in.
		/// </summary>
		internal WindowDockingArea DockingArea
		{
			get { return this.dockingArea; }
		}

		/// <summary>
		/// True when the bar runs vertically, so that it is dragged horizontally.
		/// </summary>
		internal abstract bool IsVertical { get; }

		/// <summary>
		/// The panes the splitter resizes, for the events.
		/// </summary>
		internal abstract DockablePaneBase[] Panes { get; }

		/// <summary>
		/// The resize cursor along the drag direction.
		/// </summary>
		public override Cursor Cursor
		{
			get { return this.IsVertical ? Cursors.VSplit : Cursors.HSplit; }
		}

		#endregion // Properties

		#region Drag

		/// <summary>
		/// Resizes for a drag of the given distance from where the drag started.
		/// </summary>
		internal abstract void ApplyDrag( int delta );

		/// <summary>
		/// Remembers the sizes the drag starts from.
		/// </summary>
		internal abstract void BeginDrag();

		#endregion // Drag

		#region Drawing

		/// <summary>
		/// Fills the bar with the splitter bar appearance and draws its border style.
		/// </summary>
		protected override void DrawBackColor( Graphics g )
		{
			UltraDockManager manager = this.dockingArea.Owner;
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor3DBase;

			if ( manager != null )
				manager.ResolveSplitterBarAppearance( ref appData, ref flags );

			Color backColor = appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ? appData.BackColor : SystemColors.Control;

			using ( Brush brush = new SolidBrush( backColor ) )
				g.FillRectangle( brush, this.Rect );

			UIElementBorderStyle border = manager != null ? manager.BorderStyleSplitterBarsResolved : UIElementBorderStyle.None;

			if ( border == UIElementBorderStyle.None || this.Rect.Width < 2 || this.Rect.Height < 2 )
				return;

			if ( border == UIElementBorderStyle.Dotted )
				ControlPaint.DrawBorder( g, this.Rect, ControlPaint.Dark( backColor ), ButtonBorderStyle.Dotted );
			else
				ControlPaint.DrawBorder3D( g, this.Rect, Border3DStyle.RaisedInner );
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Starts a drag unless BeforeSplitterDrag cancels it.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e )
		{
			UltraDockManager manager = this.dockingArea.Owner;

			if ( e.Button != MouseButtons.Left || manager == null )
				return false;

			CancelablePanesEventArgs args = new CancelablePanesEventArgs( this.Panes );
			manager.FireEvent( DockManagerEventIds.BeforeSplitterDrag, args );

			if ( args.Cancel )
				return true;

			this.isDragging = true;
			this.dragStart = this.dockingArea.PointToScreen( e.Location );
			this.BeginDrag();
			return true;
		}

		/// <summary>
		/// Resizes while dragging.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			if ( !this.isDragging )
				return;

			// in screen coordinates, as the area moves while it is resized
			Point point = this.dockingArea.PointToScreen( e.Location );
			this.ApplyDrag( this.IsVertical ? point.X - this.dragStart.X : point.Y - this.dragStart.Y );
			this.dockingArea.Update();
		}

		/// <summary>
		/// Ends the drag and raises AfterSplitterDrag.
		/// </summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			if ( !this.isDragging )
				return false;

			this.OnMouseMove( e );
			this.isDragging = false;

			if ( this.dockingArea.Owner != null )
				this.dockingArea.Owner.FireEvent( DockManagerEventIds.AfterSplitterDrag, new PanesEventArgs( this.Panes ) );

			return true;
		}

		/// <summary>
		/// Raises DoubleClickSplitterBar.
		/// </summary>
		protected override bool OnDoubleClick( MouseEventArgs e )
		{
			if ( this.dockingArea.Owner != null )
				this.dockingArea.Owner.FireEvent( DockManagerEventIds.DoubleClickSplitterBar, new PanesEventArgs( this.Panes ) );

			return true;
		}

		#endregion // Mouse
	}
}
