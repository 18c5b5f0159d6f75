using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Holds the windows of the unpinned panes, hidden, and shows one of them flown out beside
	/// the unpinned tab area of its side, with its caption; it flies back in once the mouse has
	/// been away from it and its tab for the manager's AutoHideDelay and focus is not in it.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class AutoHideControl : DockControlBase
	{
		#region Member Variables

		private DockableControlPane flyoutPane;
		private UnpinnedTabArea tabArea;
		private Timer timer;
		private DateTime mouseLeftTime = DateTime.MaxValue;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The pane shown flown out, or null.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public DockableControlPane FlyoutPane
		{
			get { return this.flyoutPane; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Shows the pane flown out beside the tab area, unless BeforeShowFlyout cancels.
		/// </summary>
		internal void ShowFlyoutPane( DockableControlPane pane, UnpinnedTabArea tabArea, bool slide, DefaultableBoolean honorActiveState )
		{
			if ( pane == null || pane.Container == null || this.Owner == null || pane == this.flyoutPane )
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

			this.SyncControlBounds();
			pane.Container.Visible = true;
			this.Visible = true;
			this.BringToFront();
			this.DirtyElements();

			if ( tabArea != null )
				tabArea.DirtyElements();

			this.mouseLeftTime = DateTime.MaxValue;

			if ( this.timer == null )
			{
				this.timer = new Timer();
				this.timer.Interval = 100;
				this.timer.Tick += new EventHandler( this.OnTimerTick );
			}

			this.timer.Start();
		}

		/// <summary>
		/// Hides the flown out pane.
		/// </summary>
		internal void HideFlyoutPane( bool slide )
		{
			this.HideFlyoutPane( slide, false );
		}

		/// <summary>
		/// Hides the flown out pane and raises AfterHideFlyout.
		/// </summary>
		internal void HideFlyoutPane( bool slide, bool force )
		{
			DockableControlPane pane = this.flyoutPane;

			if ( this.timer != null )
				this.timer.Stop();

			if ( pane == null )
				return;

			this.flyoutPane = null;
			this.Visible = false;

			if ( pane.Container != null && pane.Container.Parent == this )
				pane.Container.Visible = false;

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
			if ( this.flyoutPane == null || this.Owner == null || this.tabArea == null )
				return;

			Rectangle inner = this.Owner.InnerUnpinnedTabAreaBounds;
			Size size = this.flyoutPane.Size;
			int width = Math.Min( size.Width > 0 ? size.Width : 200, inner.Width );
			int height = Math.Min( size.Height > 0 ? size.Height : 200, inner.Height );
			Rectangle bounds;

			switch ( this.tabArea.Dock )
			{
				case DockStyle.Right:
					bounds = new Rectangle( inner.Right - width, inner.Top, width, inner.Height );
					break;
				case DockStyle.Top:
					bounds = new Rectangle( inner.Left, inner.Top, inner.Width, height );
					break;
				case DockStyle.Bottom:
					bounds = new Rectangle( inner.Left, inner.Bottom - height, inner.Width, height );
					break;
				default:
					bounds = new Rectangle( inner.Left, inner.Top, width, inner.Height );
					break;
			}

			this.Bounds = bounds;
			this.DirtyElements();
		}

		private void OnTimerTick( object sender, EventArgs e )
		{
			if ( this.flyoutPane == null || this.Owner == null )
				return;

			Point point = Control.MousePosition;
			bool over = this.RectangleToScreen( this.ClientRectangle ).Contains( point ) ||
				( this.tabArea != null && this.tabArea.RectangleToScreen( this.tabArea.ClientRectangle ).Contains( point ) );

			if ( over || this.ContainsFocus )
				this.mouseLeftTime = DateTime.MaxValue;
			else if ( this.mouseLeftTime == DateTime.MaxValue )
				this.mouseLeftTime = DateTime.Now;
			else if ( ( DateTime.Now - this.mouseLeftTime ).TotalMilliseconds >= this.Owner.AutoHideDelay )
				this.Owner.HideFlyoutPane( true );
		}

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// Lays out the caption of the flown out pane and puts its window below it.
		/// </summary>
		internal override void PositionElements( DockControlUIElement mainElement )
		{
			DockableControlPane pane = this.flyoutPane;

			if ( pane == null || pane.Container == null )
				return;

			Rectangle rect = mainElement.Rect;
			PaneUIElement element = new PaneUIElement( mainElement, pane );
			int height = Math.Min( rect.Height, WindowDockingArea.GetCaptionHeight( this, this.Owner ) );

			element.Rect = rect;
			mainElement.ChildElements.Add( element );

			PaneCaptionUIElement caption = new PaneCaptionUIElement( element, pane );
			caption.Rect = new Rectangle( rect.X, rect.Y, rect.Width, height );
			element.ChildElements.Add( caption );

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
	}
}
