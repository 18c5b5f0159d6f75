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
	/// and a <see cref="PaneCaptionButtonUIElement"/> for each button (close, pin, maximize,
	/// minimize) that the manager's settings allow.
	/// </summary>
	public class PaneCaptionUIElement : UIElement
	{
		#region Constants

		private const TextFormatFlags TextFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter |
			TextFormatFlags.Left | TextFormatFlags.EndEllipsis;

		#endregion // Constants

		#region Member Variables

		private Rectangle textRect;
		private Rectangle imageRect;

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
				this.VerifyChildElements();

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

		/// <summary>
		/// The pane a drag from here moves: the floating dock area when this caption stands in
		/// for its window's caption, so that the window moves.
		/// </summary>
		private DockablePaneBase DragPane
		{
			get
			{
				UltraDockManager manager = this.Manager;
				DockablePaneBase pane = this.Pane;

				return manager != null && pane is DockableControlPane && manager.IsFloatingDockAreaCaption( pane ) ? pane.DockAreaPane : pane;
			}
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

		/// <summary>
		/// The pane's image: the Image of its resolved tab appearance (pane, then group, then the
		/// manager's default settings), or the image of the manager's ImageList at that index or
		/// key; null when none.
		/// </summary>
		internal static Image GetPaneImage( DockablePaneBase pane )
		{
			if ( pane == null )
				return null;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			pane.SettingsResolved.ResolveTabAppearance( ref appData, ref flags, Infragistics.Win.UltraWinTabs.TabState.Normal, false );

			object image = appData.Image;
			ImageList list = pane.Manager != null ? pane.Manager.ImageList : null;

			if ( list != null && image is int && (int)image >= 0 && (int)image < list.Images.Count )
				return list.Images[ (int)image ];

			if ( list != null && image is string )
				return list.Images[ (string)image ];

			return image as Image;
		}

		/// <summary>
		/// Places an element per shown button at the far (or near) end; the rest takes the
		/// image, at ImageSizeCaptionResolved, and the text.
		/// </summary>
		protected override void PositionChildElements()
		{
			ArrayList old = new ArrayList();

			foreach ( UIElement element in this.ChildElements )
				old.Add( element );

			this.ChildElements.Clear();

			UltraDockManager manager = this.Manager;
			PaneButton[] buttons = this.GetButtons();
			Rectangle rect = this.Rect;
			int size = Math.Max( 0, Math.Min( rect.Height - 4, 16 ) );
			bool far = manager == null || manager.CaptionButtonAlignment == CaptionButtonAlignment.Far;
			int x = far ? rect.Right - 2 - size : rect.X + 2;

			foreach ( PaneButton button in buttons )
			{
				PaneCaptionButtonUIElement element = null;

				foreach ( PaneCaptionButtonUIElement oldElement in old )
				{
					if ( oldElement.Button == button )
						element = oldElement;
				}

				if ( element == null )
					element = new PaneCaptionButtonUIElement( this, button );

				element.Rect = new Rectangle( x, rect.Y + ( rect.Height - size ) / 2, size, size );
				this.ChildElements.Add( element );
				x += far ? -( size + 1 ) : size + 1;
			}

			int used = buttons.Length * ( size + 1 ) + 2;

			this.textRect = far
				? new Rectangle( rect.X + 3, rect.Y, rect.Width - 3 - used, rect.Height )
				: new Rectangle( rect.X + used + 2, rect.Y, rect.Width - used - 3, rect.Height );
			this.imageRect = Rectangle.Empty;

			if ( manager != null && manager.DrawCaptionImageAndText( this.Pane ) && GetPaneImage( this.Pane ) != null )
			{
				Size imageSize = manager.ImageSizeCaptionResolved;

				this.imageRect = new Rectangle( this.textRect.X, rect.Y + ( rect.Height - imageSize.Height ) / 2,
					Math.Max( 0, Math.Min( imageSize.Width, this.textRect.Width ) ), imageSize.Height );
				this.textRect.X += imageSize.Width + 2;
				this.textRect.Width -= imageSize.Width + 2;
			}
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
			Rectangle grip = new Rectangle( this.textRect.X, rect.Y + rect.Height / 2 - 3, Math.Max( 0, this.textRect.Width ), 3 );

			for ( int i = 0; i < 2; i++ )
			{
				ControlPaint.DrawBorder3D( g, grip, Border3DStyle.RaisedInner );
				grip.Y += 4;
			}
		}

		/// <summary>
		/// Draws the pane's image.
		/// </summary>
		protected override void DrawImage( Graphics g )
		{
			Image image = this.imageRect.Width > 0 ? GetPaneImage( this.Pane ) : null;

			if ( image != null )
				g.DrawImage( image, this.imageRect );
		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		protected override void DrawForeground( Graphics g )
		{
			UltraDockManager manager = this.Manager;
			DockablePaneBase pane = this.Pane;

			if ( manager == null || pane == null )
				return;

			bool active = this.IsActive;
			CaptionStyle style = manager.CaptionStyleResolved;
			Color textColor = style == CaptionStyle.Windows
				? ( active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText )
				: ( active && style != CaptionStyle.VC6 ? SystemColors.ActiveCaptionText : SystemColors.ControlText );

			if ( manager.DrawCaptionImageAndText( pane ) && this.textRect.Width > 0 )
				TextRenderer.DrawText( g, pane.TextResolved, this.Control.Font, this.textRect, textColor, TextFlags );
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Activates the pane; moving the mouse from here drags it.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e )
		{
			if ( e.Button != MouseButtons.Left )
				return false;

			this.Pane.Activate();
			DragManager.OnMouseDown( this, this.DragPane, e );
			return true;
		}

		/// <summary>Drags the pane.</summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			DragManager.OnMouseMove( this, this.DragPane, e );
		}

		/// <summary>Drops a dragged pane.</summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			DragManager.OnMouseUp( this, this.DragPane, e );
			return true;
		}

		/// <summary>
		/// Shows the full text of a truncated caption.
		/// </summary>
		protected override void OnMouseEnter()
		{
			PaneTabItemUIElement.ShowToolTip( this );
		}

		/// <summary>
		/// Floats a docked pane, or docks a floating one, where its settings allow.
		/// </summary>
		protected override bool OnDoubleClick( MouseEventArgs e )
		{
			DockablePaneBase pane = this.Pane;

			if ( pane.DockedState == DockedState.Floating )
				pane.Dock( true );
			else if ( pane.SettingsResolved == null || pane.SettingsResolved.AllowFloating != DefaultableBoolean.False )
				pane.Float();

			return true;
		}

		#endregion // Mouse
	}
}
