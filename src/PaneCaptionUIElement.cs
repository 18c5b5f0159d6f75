using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The caption of a pane: its image and text, in the active look when the pane is active,
	/// and the buttons (close, pin, maximize, minimize) that the manager's settings allow.
	/// </summary>
	public class PaneCaptionUIElement : UIElement
	{
		#region Constants

		private const TextFormatFlags TextFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter |
			TextFormatFlags.Left | TextFormatFlags.EndEllipsis;

		#endregion // Constants

		#region Member Variables

		private PaneButton[] buttons = new PaneButton[ 0 ];
		private Rectangle[] buttonRects = new Rectangle[ 0 ];
		private Rectangle textRect;
		private int pressedButton = -1;
		private int hotButton = -1;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the caption of the pane.
		/// </summary>
		internal PaneCaptionUIElement( UIElement parent, DockablePaneBase pane ) : base( parent )
		{
			this.Context = pane;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The pane of the caption.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.Context as DockablePaneBase; }
		}

		/// <summary>
		/// The full text when the caption is too narrow for it.
		/// </summary>
		public override string ToolTipText
		{
			get
			{
				this.CalculateLayout();

				string text = this.Pane.TextResolved;
				Control control = this.Control;

				if ( control == null || string.IsNullOrEmpty( text ) )
					return null;

				return TextRenderer.MeasureText( text, control.Font ).Width > this.textRect.Width ? text : null;
			}
		}

		private UltraDockManager Manager
		{
			get { return WindowDockingArea.GetManager( this ); }
		}

		private bool IsActive
		{
			get
			{
				DockableControlPane pane = this.Pane as DockableControlPane;
				UltraDockManager manager = this.Manager;

				return pane != null && manager != null && manager.IsActivePane( pane );
			}
		}

		#endregion // Properties

		#region Layout

		/// <summary>
		/// The buttons the settings show, from the far end of the caption inwards.
		/// </summary>
		internal PaneButton[] GetButtons()
		{
			UltraDockManager manager = this.Manager;
			DockablePaneBase pane = this.Pane;
			ArrayList list = new ArrayList( 4 );

			if ( manager == null || pane == null )
				return new PaneButton[ 0 ];

			this.AddButton( list, PaneButton.Close, manager.ShowCloseButton );
			this.AddButton( list, PaneButton.Pin, manager.ShowPinButton && pane.DockedState == DockedState.Docked );
			this.AddButton( list, PaneButton.Maximize, manager.ShowMaximizeButton );
			this.AddButton( list, PaneButton.Minimize, manager.ShowMinimizeButton );

			return (PaneButton[])list.ToArray( typeof( PaneButton ) );
		}

		private void AddButton( ArrayList list, PaneButton button, bool show )
		{
			if ( show && ( this.Manager.ShowDisabledButtons || this.Pane.IsButtonEnabled( button ) ) )
				list.Add( button );
		}

		private void CalculateLayout()
		{
			this.buttons = this.GetButtons();
			this.buttonRects = new Rectangle[ this.buttons.Length ];

			Rectangle rect = this.Rect;
			int size = Math.Max( 0, Math.Min( rect.Height - 4, 16 ) );
			bool far = this.Manager == null || this.Manager.CaptionButtonAlignment == CaptionButtonAlignment.Far;
			int top = rect.Y + ( rect.Height - size ) / 2;
			int x = far ? rect.Right - 2 - size : rect.X + 2;

			for ( int i = 0; i < this.buttons.Length; i++ )
			{
				this.buttonRects[ i ] = new Rectangle( x, top, size, size );
				x += far ? -( size + 1 ) : size + 1;
			}

			int used = this.buttons.Length * ( size + 1 ) + 2;

			this.textRect = far
				? new Rectangle( rect.X + 3, rect.Y, rect.Width - 3 - used, rect.Height )
				: new Rectangle( rect.X + used + 2, rect.Y, rect.Width - used - 3, rect.Height );
		}

		private int ButtonFromPoint( Point point )
		{
			this.CalculateLayout();

			for ( int i = 0; i < this.buttonRects.Length; i++ )
			{
				if ( this.buttonRects[ i ].Contains( point ) )
					return i;
			}

			return -1;
		}

		#endregion // Layout

		#region Drawing

		/// <summary>
		/// Fills the caption in the look of the caption style, active or not.
		/// </summary>
		protected override void DrawBackColor( Graphics g )
		{
			Rectangle rect = this.Rect;

			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			UltraDockManager manager = this.Manager;
			CaptionStyle style = manager != null ? manager.CaptionStyleResolved : CaptionStyle.VSNet;
			bool active = this.IsActive;

			if ( style == CaptionStyle.Windows )
			{
				using ( Brush brush = new LinearGradientBrush( rect,
						   active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption,
						   active ? SystemColors.GradientActiveCaption : SystemColors.GradientInactiveCaption,
						   LinearGradientMode.Horizontal ) )
					g.FillRectangle( brush, rect );
			}
			else if ( active && style != CaptionStyle.VC6 )
				g.FillRectangle( SystemBrushes.ActiveCaption, rect );
			else
			{
				bool hot = manager != null && manager.IsHotTracking( this.Pane, HotTrackPaneArea.Caption );

				g.FillRectangle( hot ? SystemBrushes.ControlLightLight : SystemBrushes.Control, rect );

				if ( style == CaptionStyle.VC6 )
					this.DrawGrip( g, rect );
				else
					g.DrawRectangle( SystemPens.ControlDark, rect.X, rect.Y + 1, rect.Width - 1, rect.Height - 3 );
			}
		}

		private void DrawGrip( Graphics g, Rectangle rect )
		{
			this.CalculateLayout();

			Rectangle grip = new Rectangle( this.textRect.X, rect.Y + rect.Height / 2 - 3, Math.Max( 0, this.textRect.Width ), 3 );

			for ( int i = 0; i < 2; i++ )
			{
				ControlPaint.DrawBorder3D( g, grip, Border3DStyle.RaisedInner );
				grip.Y += 4;
			}
		}

		/// <summary>
		/// Draws the text and the buttons.
		/// </summary>
		protected override void DrawForeground( Graphics g )
		{
			UltraDockManager manager = this.Manager;
			DockablePaneBase pane = this.Pane;

			if ( manager == null || pane == null )
				return;

			this.CalculateLayout();

			bool active = this.IsActive;
			CaptionStyle style = manager.CaptionStyleResolved;
			Color textColor = style == CaptionStyle.Windows
				? ( active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText )
				: ( active && style != CaptionStyle.VC6 ? SystemColors.ActiveCaptionText : SystemColors.ControlText );

			if ( manager.DrawCaptionImageAndText( pane ) && this.textRect.Width > 0 )
				TextRenderer.DrawText( g, pane.TextResolved, this.Control.Font, this.textRect, textColor, TextFlags );

			for ( int i = 0; i < this.buttons.Length; i++ )
				this.DrawButton( g, manager, pane, i );
		}

		private void DrawButton( Graphics g, UltraDockManager manager, DockablePaneBase pane, int index )
		{
			Rectangle rect = this.buttonRects[ index ];
			PaneButton button = this.buttons[ index ];
			bool enabled = pane.IsButtonEnabled( button );

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			manager.ResolveCaptionButtonAppearance( ref appData, ref flags );

			if ( appData.BackColor.A > 0 )
			{
				using ( Brush brush = new SolidBrush( appData.BackColor ) )
					g.FillRectangle( brush, rect );
			}

			if ( enabled && index == this.pressedButton && index == this.hotButton )
				ControlPaint.DrawBorder3D( g, rect, Border3DStyle.SunkenOuter );
			else if ( enabled && ( index == this.hotButton || appData.BackColor.A > 0 ) )
				ControlPaint.DrawBorder3D( g, rect, Border3DStyle.RaisedInner );

			Image image = null;

			try
			{
				image = manager.GetPaneButtonImage( button, pane );
			}
			catch ( Exception )
			{
			}

			Rectangle imageRect = Rectangle.Inflate( rect, -1, -1 );

			if ( image == null )
			{
				TextRenderer.DrawText( g, button == PaneButton.Close ? "x" : button == PaneButton.Pin ? "o" : button == PaneButton.Maximize ? "+" : "-",
					this.Control.Font, rect, enabled ? SystemColors.ControlText : SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine );
			}
			else if ( enabled )
				g.DrawImage( image, imageRect );
			else
			{
				using ( Bitmap bitmap = new Bitmap( image, imageRect.Size ) )
					ControlPaint.DrawImageDisabled( g, bitmap, imageRect.X, imageRect.Y, SystemColors.Control );
			}
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Presses a button, or activates the pane.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e )
		{
			if ( e.Button != MouseButtons.Left )
				return false;

			int index = this.ButtonFromPoint( e.Location );

			if ( index >= 0 )
			{
				this.pressedButton = this.hotButton = index;
				this.Invalidate();
				return true;
			}

			this.Pane.Activate();
			return true;
		}

		/// <summary>
		/// Clicks the pressed button when the mouse is released over it.
		/// </summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			int pressed = this.pressedButton;
			int index = this.ButtonFromPoint( e.Location );

			this.pressedButton = -1;
			this.Invalidate();

			if ( pressed >= 0 && pressed == index && index < this.buttons.Length && this.Pane.IsButtonEnabled( this.buttons[ index ] ) )
				this.Pane.ProcessButtonClick( this.buttons[ index ] );

			return true;
		}

		/// <summary>
		/// Hot-tracks the button under the mouse.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			int index = this.ButtonFromPoint( e.Location );

			if ( index != this.hotButton )
			{
				this.hotButton = index;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Shows the full text of a truncated caption.
		/// </summary>
		protected override void OnMouseEnter()
		{
			PaneTabItemUIElement.ShowToolTip( this );
		}

		/// <summary>
		/// Ends the hot-tracking of the buttons.
		/// </summary>
		protected override void OnMouseLeave()
		{
			if ( this.hotButton >= 0 )
			{
				this.hotButton = -1;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Floats a docked pane, or docks a floating one, where its settings allow.
		/// </summary>
		protected override bool OnDoubleClick( MouseEventArgs e )
		{
			DockablePaneBase pane = this.Pane;

			if ( this.ButtonFromPoint( e.Location ) >= 0 )
				return true;

			if ( pane.DockedState == DockedState.Floating )
				pane.Dock( true );
			else if ( pane.SettingsResolved == null || pane.SettingsResolved.AllowFloating != DefaultableBoolean.False )
				pane.Float();

			return true;
		}

		#endregion // Mouse
	}
}
