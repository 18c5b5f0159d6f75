using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The tab of a pane in the tab row of a tab group: clicking it selects the pane.
	/// </summary>
	public class PaneTabItemUIElement : TabItemUIElement
	{
		#region Constants

		private const TextFormatFlags TextFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter |
			TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis;

		private const int Padding = 12;

		#endregion // Constants

		#region Member Variables

		private bool isSelected;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the tab of the pane.
		/// </summary>
		internal PaneTabItemUIElement( UIElement parent, DockablePaneBase pane ) : base( parent, pane )
		{
			this.Context = pane;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The pane of the tab.
		/// </summary>
		public DockablePaneBase Pane
		{
			get { return this.Context as DockablePaneBase; }
		}

		/// <summary>
		/// True for the tab of the shown pane.
		/// </summary>
		public bool IsSelected
		{
			get { return this.isSelected; }
			internal set { this.isSelected = value; }
		}

		/// <summary>
		/// The full text when the tab is too narrow for it.
		/// </summary>
		public override string ToolTipText
		{
			get
			{
				string text = this.Pane.TabTextResolved;
				Control control = this.Control;

				if ( control == null || string.IsNullOrEmpty( text ) )
					return null;

				Rectangle image = this.ImageRect;
				int extent = Math.Max( this.Rect.Width, this.Rect.Height ) - ( image.IsEmpty ? 0 : image.Width + 2 );

				return TextRenderer.MeasureText( text, control.Font ).Width + Padding > extent ? text : null;
			}
		}

		#endregion // Properties

		#region Static Methods

		/// <summary>
		/// The widths of the tabs of the panes: each fits its text, and all are narrowed in
		/// proportion when they do not fit the width.
		/// </summary>
		internal static int[] GetTabWidths( UIElement row, ArrayList panes, int width )
		{
			Font font = row.Control.Font;
			int[] widths = new int[ panes.Count ];
			int total = 0;

			for ( int i = 0; i < panes.Count; i++ )
			{
				DockablePaneBase pane = (DockablePaneBase)panes[ i ];

				widths[ i ] = TextRenderer.MeasureText( pane.TabTextResolved, font ).Width + Padding;

				if ( pane.Manager != null && PaneCaptionUIElement.GetPaneImage( pane ) != null )
					widths[ i ] += pane.Manager.ImageSizeTabResolved.Width + 2;
				total += widths[ i ];
			}

			if ( total > width && total > 0 )
			{
				for ( int i = 0; i < widths.Length; i++ )
					widths[ i ] = Math.Max( 1, (int)( (long)widths[ i ] * Math.Max( 0, width ) / total ) );
			}

			return widths;
		}

		#endregion // Static Methods

		#region Drawing

		/// <summary>
		/// Draws the selected tab raised out of the row, the others with a separator.
		/// </summary>
		protected override void DrawBackColor( Graphics g )
		{
			Rectangle rect = this.Rect;

			if ( this.isSelected )
			{
				g.FillRectangle( SystemBrushes.Control, rect );
				g.DrawLine( SystemPens.ControlLightLight, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 );
				g.DrawLine( SystemPens.ControlDarkDark, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1 );
				g.DrawLine( SystemPens.ControlDarkDark, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1 );
			}
			else if ( rect.Height > rect.Width )
				g.DrawLine( SystemPens.ControlDark, rect.Left + 3, rect.Bottom - 1, rect.Right - 3, rect.Bottom - 1 );
			else
				g.DrawLine( SystemPens.ControlDark, rect.Right - 1, rect.Top + 3, rect.Right - 1, rect.Bottom - 3 );
		}

		/// <summary>
		/// Draws the pane's image, at ImageSizeTabResolved, at the start of the tab.
		/// </summary>
		protected override void DrawImage( Graphics g )
		{
			Rectangle rect = this.ImageRect;
			Image image = rect.IsEmpty ? null : PaneCaptionUIElement.GetPaneImage( this.Pane );

			if ( image != null )
				g.DrawImage( image, rect );
		}

		/// <summary>
		/// The rectangle of the pane's image, or empty when it has none.
		/// </summary>
		private Rectangle ImageRect
		{
			get
			{
				UltraDockManager manager = WindowDockingArea.GetManager( this );
				Rectangle rect = this.Rect;

				if ( manager == null || PaneCaptionUIElement.GetPaneImage( this.Pane ) == null )
					return Rectangle.Empty;

				Size size = manager.ImageSizeTabResolved;

				return rect.Height <= rect.Width
					? new Rectangle( rect.X + 4, rect.Y + ( rect.Height - size.Height ) / 2, size.Width, size.Height )
					: new Rectangle( rect.X + ( rect.Width - size.Width ) / 2, rect.Y + 4, size.Width, size.Height );
			}
		}

		/// <summary>
		/// Draws the tab text after the image, from the start when it does not fit; the
		/// mnemonic is underlined.
		/// </summary>
		protected override void DrawForeground( Graphics g )
		{
			UltraDockManager manager = WindowDockingArea.GetManager( this );
			bool hot = manager != null && manager.IsHotTracking( this.Pane, HotTrackPaneArea.Tab );
			Color color = this.isSelected ? SystemColors.ControlText : hot ? SystemColors.HotTrack : SystemColors.GrayText;

			Rectangle rect = this.Rect;
			Rectangle imageRect = this.ImageRect;

			if ( rect.Height <= rect.Width )
			{
				if ( !imageRect.IsEmpty )
				{
					rect.Width -= imageRect.Right + 2 - rect.X;
					rect.X = imageRect.Right + 2;
				}

				TextFormatFlags flags = this.ToolTipText == null ? TextFlags : TextFlags & ~TextFormatFlags.HorizontalCenter;

				TextRenderer.DrawText( g, this.Pane.TabTextResolved, this.Control.Font, rect, color, flags );
				return;
			}

			if ( !imageRect.IsEmpty )
			{
				rect.Height -= imageRect.Bottom + 2 - rect.Y;
				rect.Y = imageRect.Bottom + 2;
			}

			// the tabs of the left and right unpinned tab areas read downwards
			System.Drawing.Drawing2D.GraphicsState state = g.Save();

			using ( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
			using ( Brush brush = new SolidBrush( color ) )
			{
				format.Alignment = format.LineAlignment = StringAlignment.Center;
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				format.Trimming = StringTrimming.EllipsisCharacter;
				g.TranslateTransform( rect.Right, rect.Top );
				g.RotateTransform( 90 );
				g.DrawString( this.Pane.TabTextResolved, this.Control.Font, brush, new RectangleF( 0, 0, rect.Height, rect.Width ), format );
			}

			g.Restore( state );
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Selects and activates the pane of the tab.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e )
		{
			if ( e.Button != MouseButtons.Left )
				return false;

			SelectPane( this.Pane );
			DragManager.OnMouseDown( this, this.Pane, e );
			return true;
		}

		/// <summary>Drags the pane.</summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			DragManager.OnMouseMove( this, this.Pane, e );
		}

		/// <summary>Drops a dragged pane.</summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			DragManager.OnMouseUp( this, this.Pane, e );
			return true;
		}

		/// <summary>
		/// Shows the full text of a truncated tab.
		/// </summary>
		protected override void OnMouseEnter()
		{
			UltraDockManager manager = WindowDockingArea.GetManager( this );
			DockableControlPane pane = this.Pane as DockableControlPane;

			if ( pane != null && pane.IsUnpinned && manager != null && manager.UnpinnedTabHoverAction != UnpinnedTabHoverAction.None && !manager.IsFlyoutPane( pane ) )
				manager.ShowFlyoutPane( pane, false, true );

			ShowToolTip( this );
		}

		#endregion // Mouse

		#region Helpers

		/// <summary>
		/// Makes the pane the shown pane of its group and activates it.
		/// </summary>
		internal static void SelectPane( DockablePaneBase pane )
		{
			if ( pane.Parent != null )
				pane.Parent.SelectedTabPane = pane;

			DockControlBase control = pane.DockAreaPane != null ? pane.DockAreaPane.Container : null;

			if ( control != null )
				control.DirtyElements();

			pane.Activate();
		}

		/// <summary>
		/// Shows the element's tooltip text, if any, through the manager.
		/// </summary>
		internal static void ShowToolTip( UIElement element )
		{
			UltraDockManager manager = WindowDockingArea.GetManager( element );
			string text = element.ToolTipText;

			if ( manager != null && text != null )
				manager.ShowToolTip( element, text, false );
		}

		#endregion // Helpers
	}
}
