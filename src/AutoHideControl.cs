using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Holds the windows of the unpinned panes, hidden, and shows one of them flown out beside
	/// the unpinned tab area of its side, with its caption and a splitter to resize it; it flies
	/// back in once the mouse has been away from it and its tab area for the manager's
	/// AutoHideDelay and the pane is not active.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class AutoHideControl : DockControlBase
	{
		#region Member Variables

		private DockableControlPane flyoutPane;
		private UnpinnedTabArea tabArea;
		private System.Windows.Forms.Timer timer;
		private DateTime mouseLeftTime = DateTime.MaxValue;
		private Control hookedParent;
		private PaneCaptionUIElement caption;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the control; it takes no focus itself, so that a click on the caption or splitter leaves the focus where it is.
		/// </summary>
		public AutoHideControl()
		{
			this.SetStyle( ControlStyles.Selectable, false );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The pane shown flown out, or null.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public DockableControlPane FlyoutPane
		{
			get { return this.flyoutPane; }
		}

		private DockStyle Side
		{
			get { return this.tabArea != null ? this.tabArea.Dock : DockStyle.Left; }
		}

		private bool IsVertical
		{
			get { return this.Side == DockStyle.Left || this.Side == DockStyle.Right; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Shows the pane flown out beside the tab area (sliding out when slide is true), unless
		/// BeforeShowFlyout cancels; a pane flown out before flies back in at once.
		/// </summary>
		internal void ShowFlyoutPane( DockableControlPane pane, UnpinnedTabArea tabArea, bool slide, DefaultableBoolean honorActiveState )
		{
			if ( pane == null || pane.Container == null || this.Owner == null || ( pane == this.flyoutPane && this.Visible ) )
				return;

			CancelableControlPaneEventArgs args = new CancelableControlPaneEventArgs( pane );
			this.Owner.FireEvent( DockManagerEventIds.BeforeShowFlyout, args );

			if ( args.Cancel )
				return;

			this.HideFlyoutPane( false, true );

			this.flyoutPane = pane;
			this.tabArea = tabArea;

			if ( pane.Container.Parent != this )
				this.Owner.ReparentControl( pane.Container, this );

			Rectangle bounds = this.GetFlyoutBounds();

			this.Bounds = slide ? this.Collapse( bounds, 1 ) : bounds;
			pane.Container.Visible = true;
			this.Visible = true;
			this.BringToFront();
			this.DirtyElements();

			if ( slide )
				this.Slide( bounds, true );

			if ( tabArea != null )
				tabArea.DirtyElements();

			this.mouseLeftTime = DateTime.MaxValue;

			if ( this.timer == null )
			{
				this.timer = new System.Windows.Forms.Timer();
				this.timer.Interval = 100;
				this.timer.Tick += new EventHandler( this.OnTimerTick );
			}

			this.timer.Start();
		}

		/// <summary>
		/// Hides the flown out pane (sliding in when slide is true) and raises AfterHideFlyout.
		/// </summary>
		internal void HideFlyoutPane( bool slide )
		{
			this.HideFlyoutPane( slide, false );
		}

		/// <summary>
		/// Hides the flown out pane (sliding in when slide is true) and raises AfterHideFlyout;
		/// with force, focus in the pane moves on to the first docked pane shown.
		/// </summary>
		internal void HideFlyoutPane( bool slide, bool force )
		{
			DockableControlPane pane = this.flyoutPane;

			if ( this.timer != null )
				this.timer.Stop();

			if ( pane == null )
				return;

			bool moveFocus = force && pane.IsActive && this.Owner != null;

			if ( slide && this.Visible )
				this.Slide( this.Bounds, false );

			this.flyoutPane = null;
			this.Visible = false;

			if ( pane.Container != null && pane.Container.Parent == this )
				pane.Container.Visible = false;

			for ( int i = 0; moveFocus && i < this.Owner.ControlPanes.Count; i++ )
			{
				DockableControlPane other = this.Owner.ControlPanes[ i ];

				if ( other.IsShown && other.DockedState == DockedState.Docked )
				{
					other.Activate();
					moveFocus = false;
				}
			}

			if ( this.tabArea != null )
				this.tabArea.DirtyElements();

			if ( this.Owner != null )
				this.Owner.FireEvent( DockManagerEventIds.AfterHideFlyout, new ControlPaneEventArgs( pane ) );
		}

		/// <summary>
		/// True when the pane is the one shown flown out.
		/// </summary>
		internal bool IsPaneDisplayed( DockableControlPane pane )
		{
			return pane != null && pane == this.flyoutPane && this.Visible;
		}

		/// <summary>
		/// Places the control beside its tab area at the flown out pane's size.
		/// </summary>
		internal void SyncControlBounds()
		{
			if ( this.flyoutPane != null && this.Owner != null && this.tabArea != null )
				this.Bounds = this.GetFlyoutBounds();
		}

		/// <summary>
		/// The bounds beside the tab area, inside the unpinned tab areas, at the pane's extent.
		/// </summary>
		private Rectangle GetFlyoutBounds()
		{
			Rectangle inner = this.Owner.InnerUnpinnedTabAreaBounds;
			Size size = this.flyoutPane.Size;
			int extent = this.IsVertical ? size.Width : size.Height;

			if ( extent <= 0 )
				extent = 200;

			return this.Collapse( inner, Math.Min( extent, this.IsVertical ? inner.Width : inner.Height ) );
		}

		/// <summary>
		/// The part of the rectangle of the given extent on the side of the tab area.
		/// </summary>
		private Rectangle Collapse( Rectangle rect, int extent )
		{
			switch ( this.Side )
			{
				case DockStyle.Right:
					return new Rectangle( rect.Right - extent, rect.Y, extent, rect.Height );
				case DockStyle.Top:
					return new Rectangle( rect.X, rect.Y, rect.Width, extent );
				case DockStyle.Bottom:
					return new Rectangle( rect.X, rect.Bottom - extent, rect.Width, extent );
				default:
					return new Rectangle( rect.X, rect.Y, extent, rect.Height );
			}
		}

		/// <summary>
		/// Slides the control out to the bounds, or in from them, in steps (fewer for a
		/// faster AnimationSpeed).
		/// </summary>
		private void Slide( Rectangle bounds, bool show )
		{
			int extent = this.IsVertical ? bounds.Width : bounds.Height;
			int steps = Math.Max( 2, 8 - 2 * (int)this.Owner.AnimationSpeed );

			for ( int i = 1; i <= steps; i++ )
			{
				this.Bounds = this.Collapse( bounds, Math.Max( 1, extent * ( show ? i : steps - i ) / steps ) );

				if ( this.Parent != null )
					this.Parent.Update();

				this.Update();
				Thread.Sleep( 10 );
			}
		}

		/// <summary>
		/// Flies the pane back in once the mouse has been away for AutoHideDelay, unless the
		/// pane is active or the splitter is being dragged.
		/// </summary>
		private void OnTimerTick( object sender, EventArgs e )
		{
			if ( this.flyoutPane == null || this.Owner == null )
				return;

			Point point = Control.MousePosition;
			bool over = this.RectangleToScreen( this.ClientRectangle ).Contains( point ) ||
				( this.tabArea != null && this.tabArea.Visible && this.tabArea.RectangleToScreen( this.tabArea.ClientRectangle ).Contains( point ) );

			if ( over || this.Capture || this.flyoutPane.IsActive )
				this.mouseLeftTime = DateTime.MaxValue;
			else if ( this.mouseLeftTime == DateTime.MaxValue )
				this.mouseLeftTime = DateTime.Now;
			else if ( ( DateTime.Now - this.mouseLeftTime ).TotalMilliseconds >= this.Owner.AutoHideDelay )
				this.Owner.HideFlyoutPane( true );
		}

		private void OnParentResize( object sender, EventArgs e )
		{
			this.SyncControlBounds();
		}

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// Lays out the caption of the flown out pane with its window below it, and the
		/// splitter on the inner edge.
		/// </summary>
		internal override void PositionElements( DockControlUIElement mainElement )
		{
			DockableControlPane pane = this.flyoutPane;

			if ( pane == null || pane.Container == null )
				return;

			Rectangle all = mainElement.Rect;
			int width = Math.Max( 3, this.Owner.SplitterBarWidth );
			bool vertical = this.IsVertical;
			bool far = this.Side == DockStyle.Left || this.Side == DockStyle.Top;
			Rectangle rect = this.Collapse( all, Math.Max( 0, ( vertical ? all.Width : all.Height ) - width ) );
			SplitterUIElement splitter = new SplitterUIElement( mainElement );

			splitter.Rect = vertical
				? new Rectangle( far ? rect.Right : all.X, all.Y, width, all.Height )
				: new Rectangle( all.X, far ? rect.Bottom : all.Y, all.Width, width );

			// the caption is kept while its pane flies out, for the state of its buttons
			if ( this.caption == null || this.caption.Pane != pane || this.caption.Parent.Parent != mainElement )
			{
				this.caption = new PaneCaptionUIElement( new PaneUIElement( mainElement, pane ), pane );
				this.caption.Parent.ChildElements.Add( this.caption );
			}

			int height = Math.Min( rect.Height, WindowDockingArea.GetCaptionHeight( this, this.Owner ) );

			this.caption.Parent.Rect = rect;
			this.caption.Rect = new Rectangle( rect.X, rect.Y, rect.Width, height );
			this.caption.DirtyChildElements();
			mainElement.ChildElements.Add( this.caption.Parent );
			mainElement.ChildElements.Add( splitter );

			Rectangle client = new Rectangle( rect.X, rect.Y + height, rect.Width, Math.Max( 0, rect.Height - height ) );

			if ( pane.Container.Bounds != client )
				pane.Container.Bounds = client;
		}

		/// <summary>Lays the caption and window out.</summary>
		protected override void OnLayout( LayoutEventArgs e )
		{
			base.OnLayout( e );
			this.MainUIElement.VerifyChildElements();
		}

		/// <summary>Follows the size of the host.</summary>
		protected override void OnParentChanged( EventArgs e )
		{
			base.OnParentChanged( e );

			if ( this.hookedParent != null )
				this.hookedParent.Resize -= new EventHandler( this.OnParentResize );

			this.hookedParent = this.Parent;

			if ( this.hookedParent != null )
				this.hookedParent.Resize += new EventHandler( this.OnParentResize );
		}

		/// <summary>Stops the timer.</summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.timer != null )
			{
				this.timer.Dispose();
				this.timer = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Base Class Overrides

		#region SplitterUIElement

		/// <summary>
		/// The bar on the inner edge of the flyout: dragging it resizes the flown out pane.
		/// </summary>
		private class SplitterUIElement : UIElement
		{
			private Point dragStart;
			private Rectangle startBounds;
			private bool isDragging;

			internal SplitterUIElement( UIElement parent ) : base( parent )
			{
			}

			private AutoHideControl Flyout
			{
				get { return (AutoHideControl)this.Control; }
			}

			public override Cursor Cursor
			{
				get { return this.Flyout.IsVertical ? Cursors.VSplit : Cursors.HSplit; }
			}

			protected override void DrawBackColor( Graphics g )
			{
				g.FillRectangle( SystemBrushes.Control, this.Rect );
				ControlPaint.DrawBorder3D( g, this.Rect, Border3DStyle.Raised );
			}

			protected override bool OnMouseDown( MouseEventArgs e )
			{
				if ( e.Button != MouseButtons.Left )
					return false;

				this.isDragging = true;
				this.dragStart = this.Control.PointToScreen( e.Location );
				this.startBounds = this.Flyout.Bounds;
				return true;
			}

			protected override void OnMouseMove( MouseEventArgs e )
			{
				AutoHideControl flyout = this.Flyout;

				if ( !this.isDragging || flyout.FlyoutPane == null )
					return;

				Point point = flyout.PointToScreen( e.Location );
				DockStyle side = flyout.Side;
				int delta = flyout.IsVertical ? point.X - this.dragStart.X : point.Y - this.dragStart.Y;
				int extent = ( flyout.IsVertical ? this.startBounds.Width : this.startBounds.Height ) +
					( side == DockStyle.Left || side == DockStyle.Top ? delta : -delta );
				Rectangle inner = flyout.Owner.InnerUnpinnedTabAreaBounds;
				int maximum = ( flyout.IsVertical ? inner.Width : inner.Height ) - 20;

				extent = Math.Max( WindowDockingArea.GetCaptionHeight( flyout, flyout.Owner ) + 8, Math.Min( extent, maximum ) );
				flyout.Bounds = flyout.Collapse( inner, extent );
				flyout.Update();
			}

			protected override bool OnMouseUp( MouseEventArgs e )
			{
				if ( !this.isDragging )
					return false;

				this.OnMouseMove( e );
				this.isDragging = false;

				DockableControlPane pane = this.Flyout.FlyoutPane;

				if ( pane != null )
					pane.Size = this.Flyout.IsVertical ? new Size( this.Flyout.Width, pane.Size.Height ) : new Size( pane.Size.Width, this.Flyout.Height );

				return true;
			}
		}

		#endregion // SplitterUIElement
	}
}
