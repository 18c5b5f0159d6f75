using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A button of a pane caption (close, pin, maximize or minimize): clicking it does the
	/// button's action through <see cref="DockablePaneBase.ProcessButtonClick"/>.
	/// </summary>
	public class PaneCaptionButtonUIElement : UIElement
	{
		#region Member Variables

		private bool hot;
		private bool pressed;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the button in the caption.
		/// </summary>
		internal PaneCaptionButtonUIElement( PaneCaptionUIElement parent, PaneButton button ) : base( parent )
		{
			this.Context = button;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The button this element shows.
		/// </summary>
		public PaneButton Button
		{
			get { return (PaneButton)this.Context; }
		}

		/// <summary>
		/// The pane of the caption.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.GetContext( typeof( DockablePaneBase ), true ) as DockablePaneBase; }
		}

		/// <summary>
		/// True when the pane's settings and state enable the button.
		/// </summary>
		public bool IsEnabled
		{
			get { return this.Pane != null && this.Pane.IsButtonEnabled( this.Button ); }
		}

		#endregion // Properties

		#region Drawing

		/// <summary>
		/// Fills the caption button appearance and draws the border the button style gives
		/// while hot-tracked or pressed (a 3D button always has one).
		/// </summary>
		protected override void DrawBackColor( Graphics g )
		{
			UltraDockManager manager = WindowDockingArea.GetManager( this );
			Rectangle rect = this.Rect;

			if ( manager == null || rect.Width <= 0 || rect.Height <= 0 )
				return;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			manager.ResolveCaptionButtonAppearance( ref appData, ref flags );

			if ( appData.BackColor.A > 0 )
			{
				using ( Brush brush = new SolidBrush( appData.BackColor ) )
					g.FillRectangle( brush, rect );
			}

			UIElementButtonStyle style = manager.CaptionButtonStyleResolved;
			bool enabled = this.IsEnabled;

			if ( enabled && this.pressed && this.hot )
				ControlPaint.DrawBorder3D( g, rect, style == UIElementButtonStyle.Button3D ? Border3DStyle.Sunken : Border3DStyle.SunkenOuter );
			else if ( style == UIElementButtonStyle.Button3D || ( enabled && this.hot ) )
				ControlPaint.DrawBorder3D( g, rect, style == UIElementButtonStyle.Button3D ? Border3DStyle.Raised : Border3DStyle.RaisedInner );
		}

		/// <summary>
		/// Draws the button's image (grayed when disabled).
		/// </summary>
		protected override void DrawImage( Graphics g )
		{
			UltraDockManager manager = WindowDockingArea.GetManager( this );
			Rectangle rect = Rectangle.Inflate( this.Rect, -1, -1 );
			Image image = manager != null && this.Pane != null ? manager.GetPaneButtonImage( this.Button, this.Pane ) : null;

			if ( image == null || rect.Width <= 0 || rect.Height <= 0 )
				return;

			if ( this.IsEnabled )
				g.DrawImage( image, rect );
			else
			{
				using ( Bitmap bitmap = new Bitmap( image, rect.Size ) )
					ControlPaint.DrawImageDisabled( g, bitmap, rect.X, rect.Y, SystemColors.Control );
			}
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>Presses the button.</summary>
		protected override bool OnMouseDown( MouseEventArgs e )
		{
			if ( e.Button != MouseButtons.Left )
				return false;

			this.pressed = this.hot = true;
			this.Invalidate();
			return true;
		}

		/// <summary>Clicks the pressed button when the mouse is released over it.</summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			bool click = this.pressed && this.Rect.Contains( e.Location ) && this.IsEnabled;

			this.pressed = false;
			this.Invalidate();

			if ( click )
				this.Pane.ProcessButtonClick( this.Button );

			return true;
		}

		/// <summary>Hot-tracks the button while the mouse is over it.</summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			this.SetHot( this.Rect.Contains( e.Location ) );
		}

		/// <summary>Hot-tracks the button.</summary>
		protected override void OnMouseEnter()
		{
			this.SetHot( true );
		}

		/// <summary>Ends the hot-tracking.</summary>
		protected override void OnMouseLeave()
		{
			this.SetHot( false );
		}

		/// <summary>A double click on a button does not float the pane.</summary>
		protected override bool OnDoubleClick( MouseEventArgs e )
		{
			return true;
		}

		private void SetHot( bool hot )
		{
			if ( this.hot == hot )
				return;

			this.hot = hot;
			this.Invalidate();
		}

		#endregion // Mouse
	}
}
