using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The strip along one side of the host that shows a tab for each unpinned pane of that
	/// side, grouped as the panes were docked; empty and hidden while no pane of the side is
	/// unpinned.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class UnpinnedTabArea : DockControlBase
	{
		#region Constants

		private const int Pad = 4;
		private const int GroupGap = 8;

		#endregion // Constants

		#region Member Variables

		private UnpinnedTabGroupsCollection tabGroups = new UnpinnedTabGroupsCollection();

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the control; it takes no focus itself, so that a click on a tab leaves the focus where it is.
		/// </summary>
		public UnpinnedTabArea()
		{
			this.SetStyle( ControlStyles.Selectable, false );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The tab groups, one per group of unpinned panes.
		/// </summary>
		internal UnpinnedTabGroupsCollection TabGroups
		{
			get { return this.tabGroups; }
		}

		/// <summary>
		/// True for the left and right areas.
		/// </summary>
		internal bool IsVertical
		{
			get { return this.Dock == DockStyle.Left || this.Dock == DockStyle.Right; }
		}

		private UIElementBorderStyle BorderStyle
		{
			get { return this.Owner != null ? this.Owner.BorderStyleUnpinnedTabAreaResolved : UIElementBorderStyle.None; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a tab for the pane, in the tab group of its parent.
		/// </summary>
		internal void AddUnpinnedPane( DockableControlPane pane )
		{
			DockableGroupPane group = pane.Parent;
			UnpinnedTabManager manager = this.tabGroups.TabInfoFromPane( group ) as UnpinnedTabManager;

			if ( manager == null )
			{
				manager = new UnpinnedTabManager( this, group );
				this.tabGroups.Add( manager );
			}

			if ( !manager.Tabs.Contains( pane ) )
				manager.Tabs.Add( pane );

			this.UpdateSize();
		}

		/// <summary>
		/// Removes the pane's tab, and its tab group when that was the last tab.
		/// </summary>
		internal void RemoveUnpinnedPane( DockableControlPane pane )
		{
			for ( int i = this.tabGroups.Count - 1; i >= 0; i-- )
			{
				UnpinnedTabManager manager = this.tabGroups[ i ];

				manager.Tabs.Remove( pane );

				if ( manager.Tabs.Count == 0 )
					this.tabGroups.Remove( manager );
			}

			this.UpdateSize();
		}

		/// <summary>
		/// Sizes the area to its tabs (text or image, the larger, and the border) and shows it
		/// only when it has tabs and the manager shows unpinned tab areas.
		/// </summary>
		internal void UpdateSize()
		{
			int imageHeight = this.Owner != null ? this.Owner.ImageSizeTabResolved.Height : 16;
			int extent = this.tabGroups.Count > 0 ? Math.Max( this.Font.Height, imageHeight ) + 2 * Pad + 2 +
				( this.BorderStyle == UIElementBorderStyle.None ? 0 : 4 ) : 0;

			if ( this.IsVertical )
				this.Width = extent;
			else
				this.Height = extent;

			if ( this.Owner != null )
				this.Visible = this.Owner.IsUnpinnedTabAreaVisible( this );

			this.DirtyElements();
		}

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// Lays out a tab per unpinned pane along the strip, tab group after tab group; the tabs
		/// are narrowed in proportion when they do not fit.
		/// </summary>
		internal override void PositionElements( DockControlUIElement mainElement )
		{
			UltraDockManager owner = this.Owner;

			if ( owner == null )
				return;

			Rectangle rect = mainElement.Rect;
			int border = this.BorderStyle == UIElementBorderStyle.None ? 0 : 2;
			bool vertical = this.IsVertical;
			DockableControlPane flyoutPane = owner.FlyoutPane;
			System.Collections.ArrayList tabs = new System.Collections.ArrayList();
			int total = 0;

			rect.Inflate( -border - 1, -border - 1 );

			foreach ( UnpinnedTabManager manager in this.tabGroups )
			{
				if ( flyoutPane != null && manager.Tabs.Contains( flyoutPane ) )
					manager.SelectedTab = flyoutPane;
				else if ( !manager.Tabs.Contains( manager.SelectedTab ) )
					manager.SelectedTab = (DockableControlPane)manager.Tabs[ 0 ];

				foreach ( DockableControlPane pane in manager.Tabs )
				{
					TabUIElement tab = new TabUIElement( mainElement, pane, pane == flyoutPane,
						owner.CompressUnpinnedTabs && pane != manager.SelectedTab );

					tabs.Add( tab );
					total += tab.Length;
				}

				tabs.Add( null );
				total += GroupGap;
			}

			int available = vertical ? rect.Height : rect.Width;
			int position = 0;

			foreach ( TabUIElement tab in tabs )
			{
				int length = tab == null ? GroupGap : total > available ? Math.Max( 1, (int)( (long)tab.Length * available / total ) ) : tab.Length;

				if ( tab != null )
				{
					tab.Rect = vertical
						? new Rectangle( rect.X, rect.Y + position, rect.Width, length )
						: new Rectangle( rect.X + position, rect.Y, length, rect.Height );
					mainElement.ChildElements.Add( tab );
				}

				position += length;
			}
		}

		/// <summary>
		/// Paints the background in the unpinned tab area appearance and the border in
		/// BorderStyleUnpinnedTabArea.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor;

			if ( this.Owner != null )
				this.Owner.ResolveUnpinnedTabAreaAppearance( ref appData, ref flags );

			using ( Brush brush = new SolidBrush( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ? appData.BackColor : this.BackColor ) )
				e.Graphics.FillRectangle( brush, this.ClientRectangle );

			UIElementBorderStyle style = this.BorderStyle;
			Rectangle rect = this.ClientRectangle;
			Color color = appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) ? appData.BorderColor : SystemColors.ControlDark;

			if ( style == UIElementBorderStyle.Solid || style == UIElementBorderStyle.Dotted || style == UIElementBorderStyle.Dashed )
				ControlPaint.DrawBorder( e.Graphics, rect, color, style == UIElementBorderStyle.Solid ? ButtonBorderStyle.Solid :
					style == UIElementBorderStyle.Dotted ? ButtonBorderStyle.Dotted : ButtonBorderStyle.Dashed );
			else if ( style != UIElementBorderStyle.None )
				ControlPaint.DrawBorder3D( e.Graphics, rect, style == UIElementBorderStyle.Inset ? Border3DStyle.Sunken :
					style == UIElementBorderStyle.InsetSoft ? Border3DStyle.SunkenOuter : style == UIElementBorderStyle.Raised ? Border3DStyle.Raised :
					style == UIElementBorderStyle.RaisedSoft ? Border3DStyle.RaisedInner : Border3DStyle.Etched );
		}

		#endregion // Base Class Overrides

		#region TabUIElement

		/// <summary>
		/// The tab of an unpinned pane: its image and text (only the image when compressed) in
		/// the UnpinnedTabStyle; hovering (UnpinnedTabHoverAction) or clicking it flies the pane out.
		/// </summary>
		private class TabUIElement : TabItemUIElement
		{
			private bool isFlyout;
			private bool compressed;
			private Image image;

			internal TabUIElement( UIElement parent, DockableControlPane pane, bool isFlyout, bool compress ) : base( parent, pane )
			{
				this.Context = pane;
				this.isFlyout = isFlyout;
				this.image = GetImage( WindowDockingArea.GetManager( parent ), pane );
				this.compressed = compress && this.image != null;
			}

			private DockableControlPane Pane
			{
				get { return (DockableControlPane)this.Context; }
			}

			private UltraDockManager Manager
			{
				get { return WindowDockingArea.GetManager( this ); }
			}

			private Size ImageSize
			{
				get { return this.image == null ? Size.Empty : this.Manager.ImageSizeTabResolved; }
			}

			/// <summary>The length the tab wants along the strip.</summary>
			internal int Length
			{
				get
				{
					int length = 2 * Pad + ( this.image == null ? 0 : this.ImageSize.Width + ( this.compressed ? 0 : Pad ) );

					if ( !this.compressed )
						length += TextRenderer.MeasureText( this.Pane.TabTextResolved ?? string.Empty, this.Control.Font ).Width;

					return length;
				}
			}

			/// <summary>The text when the tab does not show all of it.</summary>
			public override string ToolTipText
			{
				get
				{
					Rectangle rect = this.Rect;
					return this.compressed || this.Length > Math.Max( rect.Width, rect.Height ) ? this.Pane.TabTextResolved : null;
				}
			}

			private static Image GetImage( UltraDockManager manager, DockableControlPane pane )
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.Image;

				pane.SettingsResolved.ResolveTabAppearance( ref appData, ref flags, TabState.Normal, true );

				object value = appData.Image;
				ImageList list = manager != null ? manager.ImageList : null;

				if ( value is Image || list == null )
					return value as Image;

				if ( value is int )
					return (int)value >= 0 && (int)value < list.Images.Count ? list.Images[ (int)value ] : null;

				return value is string ? list.Images[ (string)value ] : null;
			}

			protected override void DrawBackColor( Graphics g )
			{
				Rectangle rect = this.Rect;
				TabStyle style = this.Manager.UnpinnedTabStyleResolved;

				rect.Width--;
				rect.Height--;

				if ( this.isFlyout )
					g.FillRectangle( style == TabStyle.Flat ? SystemBrushes.ControlLightLight : SystemBrushes.Control, rect );

				if ( style == TabStyle.Flat )
				{
					if ( ((UnpinnedTabArea)this.Control).IsVertical )
						g.DrawLine( SystemPens.ControlDark, rect.Left + 3, rect.Bottom, rect.Right - 3, rect.Bottom );
					else
						g.DrawLine( SystemPens.ControlDark, rect.Right, rect.Top + 3, rect.Right, rect.Bottom - 3 );
				}
				else if ( style == TabStyle.Standard || style == TabStyle.PropertyPage )
					ControlPaint.DrawBorder3D( g, this.Rect, this.isFlyout ? Border3DStyle.Raised : Border3DStyle.RaisedInner );
				else
					g.DrawRectangle( SystemPens.ControlDark, rect );
			}

			protected override void DrawForeground( Graphics g )
			{
				UltraDockManager manager = this.Manager;
				DockableControlPane pane = this.Pane;
				Rectangle rect = this.Rect;
				bool vertical = ((UnpinnedTabArea)this.Control).IsVertical;
				Size imageSize = this.ImageSize;
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.ForeColor;

				pane.SettingsResolved.ResolveTabAppearance( ref appData, ref flags, this.isFlyout ? TabState.Selected : TabState.Normal, true );

				Color color = appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) ? appData.ForeColor :
					manager.IsHotTracking( pane, HotTrackPaneArea.Tab ) ? SystemColors.HotTrack :
					this.isFlyout ? SystemColors.ControlText : SystemColors.ControlDarkDark;

				if ( this.image != null )
				{
					Point at = vertical
						? new Point( rect.X + ( rect.Width - imageSize.Width ) / 2, rect.Y + Pad )
						: new Point( rect.X + Pad, rect.Y + ( rect.Height - imageSize.Height ) / 2 );

					g.DrawImage( this.image, new Rectangle( at, imageSize ) );
				}

				if ( this.compressed )
					return;

				int offset = Pad + ( this.image == null ? 0 : imageSize.Width + Pad );
				Rectangle textRect = vertical
					? new Rectangle( 0, 0, rect.Height - offset - Pad, rect.Width )
					: new Rectangle( rect.X + offset, rect.Y, rect.Width - offset - Pad, rect.Height );

				if ( textRect.Width <= 0 )
					return;

				System.Drawing.Drawing2D.GraphicsState state = g.Save();

				if ( vertical )
				{
					g.TranslateTransform( rect.Right, rect.Top + offset );
					g.RotateTransform( 90 );
				}

				using ( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
				using ( Brush brush = new SolidBrush( color ) )
				{
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					g.DrawString( pane.TabTextResolved, this.Control.Font, brush, textRect, format );
				}

				g.Restore( state );
			}

			protected override void OnMouseEnter()
			{
				UltraDockManager manager = this.Manager;
				DockableControlPane pane = this.Pane;
				string text = this.ToolTipText;

				if ( manager.UnpinnedTabHoverAction != UnpinnedTabHoverAction.None && !manager.IsFlyoutPane( pane ) )
					manager.ShowFlyoutPane( pane, false, true );

				if ( text != null )
					manager.ShowUnpinnedToolTip( pane, text );
			}

			protected override void OnMouseLeave()
			{
				this.Manager.HideToolTip();
			}

			protected override bool OnMouseDown( MouseEventArgs e )
			{
				if ( e.Button != MouseButtons.Left )
					return false;

				this.Manager.ShowFlyoutPane( this.Pane, true, true );
				return true;
			}
		}

		#endregion // TabUIElement
	}
}
