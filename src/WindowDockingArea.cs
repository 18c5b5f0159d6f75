using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The control that shows a <see cref="DockAreaPane"/>: docked to a side of the host (or
	/// filling it, or inside a floating window), it lays out the pane tree of the dock area in
	/// elements and positions the <see cref="DockableWindow"/> of each shown control pane.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class WindowDockingArea : DockControlBase
	{
		#region Constants

		private const int DefaultExtent = 200;
		private const int MinimumPaneExtent = 24;

		#endregion // Constants

		#region Member Variables

		private DockAreaPane dockAreaPane;
		private Hashtable windowRects = new Hashtable();
		private Hashtable oldElements = new Hashtable();
		private Hashtable newElements = new Hashtable();
		private int signature;
		private bool isSyncingSize;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the control; it takes no focus itself, so that a click on a caption, tab or
		/// splitter does not activate the first pane of the area.
		/// </summary>
		public WindowDockingArea()
		{
			this.SetStyle( ControlStyles.Selectable, false );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The dock area this control shows.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public DockAreaPane DockAreaPane
		{
			get { return this.dockAreaPane; }
			set
			{
				if ( this.dockAreaPane == value )
					return;

				this.dockAreaPane = value;
				this.SyncSizeFromPane();
				this.DirtyElements();
			}
		}

		/// <summary>
		/// The dock area this control shows.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public DockablePaneBase Pane
		{
			get { return this.dockAreaPane; }
		}

		/// <summary>
		/// True when the area is docked to a side (not filling the host, not floating).
		/// </summary>
		internal bool IsDockedToSide
		{
			get { return this.Dock != DockStyle.Fill && this.Dock != DockStyle.None && !( this.Parent is FloatingWindowContainer ); }
		}

		#endregion // Properties

		#region Static Helpers

		/// <summary>
		/// True when the pane takes part in the docked layout: not closed, not unpinned, not
		/// an MDI child; a group when one of its panes is.
		/// </summary>
		internal static bool IsPaneShown( DockablePaneBase pane )
		{
			return pane != null && pane.IsShown;
		}

		/// <summary>
		/// The shown child panes of the group.
		/// </summary>
		internal static ArrayList GetShownPanes( DockableGroupPane group )
		{
			ArrayList list = new ArrayList();

			foreach ( DockablePaneBase pane in group.Panes )
			{
				if ( IsPaneShown( pane ) )
					list.Add( pane );
			}

			return list;
		}

		/// <summary>
		/// The shown pane of a tab or sliding group: its selected pane, else its first shown.
		/// </summary>
		internal static DockablePaneBase GetSelectedPane( DockableGroupPane group, ArrayList shown )
		{
			DockablePaneBase selected = group.SelectedTabPane;

			if ( selected != null && shown.Contains( selected ) )
				return selected;

			return shown.Count > 0 ? (DockablePaneBase)shown[ 0 ] : null;
		}

		/// <summary>
		/// The manager of the control an element is drawn in.
		/// </summary>
		internal static UltraDockManager GetManager( UIElement element )
		{
			DockControlBase control = element.Control as DockControlBase;
			return control != null ? control.Owner : null;
		}

		/// <summary>
		/// The height of a pane caption.
		/// </summary>
		internal static int GetCaptionHeight( Control control, UltraDockManager manager )
		{
			int imageHeight = manager != null ? manager.ImageSizeCaptionResolved.Height : UltraDockManager.DefaultImageSizeCaption.Height;
			return Math.Max( Math.Max( control.Font.Height, imageHeight ), 14 ) + 4;
		}

		#endregion // Static Helpers

		#region Layout

		/// <summary>
		/// Lays out the pane tree: the splitter on the inner edge, then the dock area pane.
		/// </summary>
		internal override void PositionElements( DockControlUIElement mainElement )
		{
			Hashtable swap = this.oldElements;
			this.oldElements = this.newElements;
			this.newElements = swap;
			this.newElements.Clear();
			this.windowRects.Clear();

			DockAreaPane area = this.dockAreaPane;
			UltraDockManager manager = this.Owner;

			if ( area != null && manager != null )
			{
				this.signature = this.ComputeSignature( area, 17 );

				Rectangle rect = mainElement.Rect;

				if ( this.IsDockedToSide && manager.IsSplitterBarRequired( area ) )
				{
					int width = Math.Min( manager.SplitterBarWidth, Math.Max( 0, this.Dock == DockStyle.Left || this.Dock == DockStyle.Right ? rect.Width : rect.Height ) );
					Rectangle splitterRect = rect;

					switch ( this.Dock )
					{
						case DockStyle.Left:
							splitterRect.X = rect.Right - width;
							splitterRect.Width = width;
							rect.Width -= width;
							break;
						case DockStyle.Right:
							splitterRect.Width = width;
							rect.X += width;
							rect.Width -= width;
							break;
						case DockStyle.Top:
							splitterRect.Y = rect.Bottom - width;
							splitterRect.Height = width;
							rect.Height -= width;
							break;
						default:
							splitterRect.Height = width;
							rect.Y += width;
							rect.Height -= width;
							break;
					}

					if ( width > 0 )
					{
						DockAreaSplitterUIElement splitter = this.Reuse( typeof( DockAreaSplitterUIElement ), area, null, mainElement ) as DockAreaSplitterUIElement;

						if ( splitter == null )
							splitter = (DockAreaSplitterUIElement)this.Register( typeof( DockAreaSplitterUIElement ), area, null, new DockAreaSplitterUIElement( mainElement, this ) );

						this.AddElement( mainElement, splitter, splitterRect );
					}
				}

				if ( rect.Width > 0 && rect.Height > 0 && IsPaneShown( area ) )
					this.LayoutPane( mainElement, area, rect );
			}

			this.PositionWindows( area );
		}

		private void LayoutPane( UIElement parent, DockablePaneBase pane, Rectangle rect )
		{
			PaneUIElement element = this.Reuse( typeof( PaneUIElement ), pane, null, parent ) as PaneUIElement;

			if ( element == null )
				element = (PaneUIElement)this.Register( typeof( PaneUIElement ), pane, null, new PaneUIElement( parent, pane ) );

			element.TabRowRect = Rectangle.Empty;
			this.AddElement( parent, element, rect );

			DockableControlPane controlPane = pane as DockableControlPane;

			if ( controlPane != null )
			{
				if ( controlPane.SettingsResolved == null || controlPane.SettingsResolved.ShowCaption != DefaultableBoolean.False )
				{
					int height = Math.Min( rect.Height, GetCaptionHeight( this, this.Owner ) );
					PaneCaptionUIElement caption = this.Reuse( typeof( PaneCaptionUIElement ), pane, null, element ) as PaneCaptionUIElement;

					if ( caption == null )
						caption = (PaneCaptionUIElement)this.Register( typeof( PaneCaptionUIElement ), pane, null, new PaneCaptionUIElement( element, controlPane ) );

					this.AddElement( element, caption, new Rectangle( rect.X, rect.Y, rect.Width, height ) );
					caption.DirtyChildElements();
					rect.Y += height;
					rect.Height -= height;
				}

				if ( rect.Width > 0 && rect.Height > 0 )
					this.windowRects[ controlPane ] = rect;

				return;
			}

			DockableGroupPane group = pane as DockableGroupPane;

			if ( group == null )
				return;

			ArrayList shown = GetShownPanes( group );

			if ( shown.Count == 0 )
				return;

			switch ( group.ChildPaneStyle )
			{
				case ChildPaneStyle.TabGroup:
					this.LayoutTabGroup( element, group, shown, rect );
					break;
				case ChildPaneStyle.SlidingGroup:
					this.LayoutSlidingGroup( element, group, shown, rect );
					break;
				default:
					this.LayoutSplitGroup( element, group, shown, rect, group.ChildPaneStyle == ChildPaneStyle.HorizontalSplit );
					break;
			}
		}

		private void LayoutSplitGroup( PaneUIElement element, DockableGroupPane group, ArrayList shown, Rectangle rect, bool horizontal )
		{
			int count = shown.Count;
			int splitterWidth = this.Owner.SplitterBarWidth;
			int available = ( horizontal ? rect.Width : rect.Height ) - splitterWidth * ( count - 1 );
			int[] extents = GetSplitExtents( shown, Math.Max( 0, available ), horizontal, GetCaptionHeight( this, this.Owner ) );
			int position = horizontal ? rect.X : rect.Y;

			for ( int i = 0; i < count; i++ )
			{
				DockablePaneBase child = (DockablePaneBase)shown[ i ];
				Rectangle childRect = horizontal
					? new Rectangle( position, rect.Y, extents[ i ], rect.Height )
					: new Rectangle( rect.X, position, rect.Width, extents[ i ] );

				this.LayoutPane( element, child, childRect );
				position += extents[ i ];

				if ( i < count - 1 )
				{
					Rectangle splitterRect = horizontal
						? new Rectangle( position, rect.Y, splitterWidth, rect.Height )
						: new Rectangle( rect.X, position, rect.Width, splitterWidth );

					PaneSplitterUIElement splitter = this.Reuse( typeof( PaneSplitterUIElement ), group, child, element ) as PaneSplitterUIElement;

					if ( splitter == null )
						splitter = (PaneSplitterUIElement)this.Register( typeof( PaneSplitterUIElement ), group, child, new PaneSplitterUIElement( element, this, group ) );

					splitter.Initialize( shown, extents, i, horizontal );
					this.AddElement( element, splitter, splitterRect );
					position += splitterWidth;
				}
			}
		}

		/// <summary>
		/// Shares the available extent among the panes of a split group in proportion to their
		/// sizes: a minimized pane, or every pane but a maximized one, gets only the caption.
		/// </summary>
		internal static int[] GetSplitExtents( ArrayList panes, int available, bool horizontal, int captionExtent )
		{
			int count = panes.Count;
			int[] extents = new int[ count ];
			bool[] isFixed = new bool[ count ];
			bool hasMaximized = false;

			foreach ( DockablePaneBase pane in panes )
				hasMaximized |= pane.Maximized;

			int fixedTotal = 0;
			int weightTotal = 0;
			int positiveCount = 0;

			for ( int i = 0; i < count; i++ )
			{
				DockablePaneBase pane = (DockablePaneBase)panes[ i ];

				if ( pane.Minimized || ( hasMaximized && !pane.Maximized ) )
				{
					isFixed[ i ] = true;
					extents[ i ] = captionExtent;
					fixedTotal += captionExtent;
				}
				else
				{
					extents[ i ] = horizontal ? pane.Size.Width : pane.Size.Height;

					if ( extents[ i ] > 0 )
					{
						weightTotal += extents[ i ];
						positiveCount++;
					}
				}
			}

			// panes without a size weigh as much as the average sized pane
			int average = positiveCount > 0 ? weightTotal / positiveCount : 100;

			for ( int i = 0; i < count; i++ )
			{
				if ( !isFixed[ i ] && extents[ i ] <= 0 )
				{
					extents[ i ] = average;
					weightTotal += average;
				}
			}

			int remaining = Math.Max( 0, available - fixedTotal );
			int last = -1;
			int used = 0;

			for ( int i = 0; i < count; i++ )
			{
				if ( isFixed[ i ] )
				{
					if ( fixedTotal > available )
						extents[ i ] = available / count;

					used += extents[ i ];
					continue;
				}

				extents[ i ] = weightTotal > 0 ? (int)( (long)remaining * extents[ i ] / weightTotal ) : 0;
				used += extents[ i ];
				last = i;
			}

			// the rounding remainder goes to the last flexible pane
			if ( last >= 0 )
				extents[ last ] += Math.Max( 0, available - used );

			return extents;
		}

		private void LayoutTabGroup( PaneUIElement element, DockableGroupPane group, ArrayList shown, Rectangle rect )
		{
			DockablePaneBase selected = GetSelectedPane( group, shown );

			if ( shown.Count > 1 )
			{
				int rowHeight = Math.Min( rect.Height, Math.Max( this.Font.Height, this.Owner.ImageSizeTabResolved.Height ) + 6 );
				Rectangle rowRect = new Rectangle( rect.X, rect.Bottom - rowHeight, rect.Width, rowHeight );

				rect.Height -= rowHeight;
				element.TabRowRect = rowRect;

				Infragistics.Win.UltraWinTabs.TabRowUIElement row = this.Reuse( typeof( Infragistics.Win.UltraWinTabs.TabRowUIElement ), group, null, element ) as Infragistics.Win.UltraWinTabs.TabRowUIElement;

				if ( row == null )
				{
					row = new Infragistics.Win.UltraWinTabs.TabRowUIElement( element );
					row.Context = group;
					this.Register( typeof( Infragistics.Win.UltraWinTabs.TabRowUIElement ), group, null, row );
				}

				this.AddElement( element, row, rowRect );
				row.ChildElements.Clear();

				int[] widths = PaneTabItemUIElement.GetTabWidths( row, shown, rowRect.Width - 4 );
				int x = rowRect.X + 2;

				for ( int i = 0; i < shown.Count; i++ )
				{
					DockablePaneBase pane = (DockablePaneBase)shown[ i ];
					PaneTabItemUIElement tab = this.Reuse( typeof( PaneTabItemUIElement ), pane, null, row ) as PaneTabItemUIElement;

					if ( tab == null )
						tab = (PaneTabItemUIElement)this.Register( typeof( PaneTabItemUIElement ), pane, null, new PaneTabItemUIElement( row, pane ) );

					tab.IsSelected = pane == selected;
					this.AddElement( row, tab, new Rectangle( x, rowRect.Y, widths[ i ], rowRect.Height - 2 ) );
					x += widths[ i ];
				}
			}

			if ( selected != null && rect.Height > 0 )
				this.LayoutPane( element, selected, rect );
		}

		private void LayoutSlidingGroup( PaneUIElement element, DockableGroupPane group, ArrayList shown, Rectangle rect )
		{
			DockablePaneBase selected = GetSelectedPane( group, shown );
			int headerHeight = GetCaptionHeight( this, this.Owner ) + 2;
			int index = shown.IndexOf( selected );
			int top = rect.Y;
			int bottom = rect.Bottom;

			for ( int i = 0; i < shown.Count; i++ )
			{
				DockablePaneBase pane = (DockablePaneBase)shown[ i ];

				if ( pane == selected )
					continue;

				Rectangle headerRect = i < index
					? new Rectangle( rect.X, top, rect.Width, headerHeight )
					: new Rectangle( rect.X, bottom - headerHeight * ( shown.Count - i ), rect.Width, headerHeight );

				if ( i < index )
					top += headerHeight;

				PaneSlidingGroupUIElement header = this.Reuse( typeof( PaneSlidingGroupUIElement ), pane, null, element ) as PaneSlidingGroupUIElement;

				if ( header == null )
					header = (PaneSlidingGroupUIElement)this.Register( typeof( PaneSlidingGroupUIElement ), pane, null, new PaneSlidingGroupUIElement( element, pane ) );

				this.AddElement( element, header, Rectangle.Intersect( headerRect, rect ) );
			}

			bottom -= headerHeight * ( shown.Count - 1 - index );

			if ( selected != null && bottom > top )
				this.LayoutPane( element, selected, new Rectangle( rect.X, top, rect.Width, bottom - top ) );
		}

		private void AddElement( UIElement parent, UIElement element, Rectangle rect )
		{
			element.Rect = rect;
			element.ChildElements.Clear();
			parent.ChildElements.Add( element );
		}

		private UIElement Reuse( Type type, object context, object extra, UIElement parent )
		{
			object key = Tuple.Create( type, context, extra );
			UIElement element = this.oldElements[ key ] as UIElement;

			if ( element == null || element.Parent != parent )
				return null;

			this.newElements[ key ] = element;
			return element;
		}

		private UIElement Register( Type type, object context, object extra, UIElement element )
		{
			this.newElements[ Tuple.Create( type, context, extra ) ] = element;
			return element;
		}

		/// <summary>
		/// Places the window of each shown control pane of the area in its pane's client
		/// rectangle and hides the windows of the others.
		/// </summary>
		private void PositionWindows( DockableGroupPane group )
		{
			if ( group == null )
				return;

			foreach ( DockablePaneBase pane in group.Panes )
			{
				DockableControlPane controlPane = pane as DockableControlPane;

				if ( controlPane == null )
				{
					this.PositionWindows( pane as DockableGroupPane );
					continue;
				}

				DockableWindow window = controlPane.Container;

				if ( window == null || window.Parent != this || window.IsDisposed )
					continue;

				if ( this.windowRects.Contains( controlPane ) )
				{
					Rectangle rect = (Rectangle)this.windowRects[ controlPane ];

					if ( window.Bounds != rect )
						window.Bounds = rect;

					if ( !window.Visible )
						window.Visible = true;
				}
				else if ( window.Visible )
					window.Visible = false;
			}
		}

		/// <summary>
		/// A hash of what the layout depends on in the pane tree, to notice changes that no one
		/// reported.
		/// </summary>
		private int ComputeSignature( DockablePaneBase pane, int hash )
		{
			unchecked
			{
				hash = hash * 31 + RuntimeHelpers.GetHashCode( pane );
				hash = hash * 31 + ( IsPaneShown( pane ) ? 1 : 2 ) + ( pane.Maximized ? 4 : 0 ) + ( pane.Minimized ? 8 : 0 );
				hash = hash * 31 + pane.Size.GetHashCode();

				string text = pane.TextResolved;

				if ( text != null )
					hash = hash * 31 + text.GetHashCode();

				DockableGroupPane group = pane as DockableGroupPane;

				if ( group != null )
				{
					hash = hash * 31 + (int)group.ChildPaneStyle;

					if ( group.SelectedTabPane != null )
						hash = hash * 31 + RuntimeHelpers.GetHashCode( group.SelectedTabPane );

					foreach ( DockablePaneBase child in group.Panes )
						hash = this.ComputeSignature( child, hash );
				}

				return hash;
			}
		}

		/// <summary>
		/// Lays out again when the pane tree changed since the last layout, unless layout is suspended.
		/// </summary>
		private void VerifyLayout()
		{
			if ( this.dockAreaPane != null && this.Owner != null && !this.Owner.IsLayoutSuspended && this.ComputeSignature( this.dockAreaPane, 17 ) != this.signature )
			{
				this.SyncSizeFromPane();
				this.MainUIElement.DirtyChildElements();
			}

			this.MainUIElement.VerifyChildElements();
		}

		#endregion // Layout

		#region Size

		/// <summary>
		/// Sizes a side-docked area to its dock area's Size.
		/// </summary>
		internal void SyncSizeFromPane()
		{
			if ( this.dockAreaPane == null || !this.IsDockedToSide || this.isSyncingSize )
				return;

			bool vertical = this.Dock == DockStyle.Left || this.Dock == DockStyle.Right;
			int extent = vertical ? this.dockAreaPane.Size.Width : this.dockAreaPane.Size.Height;
			int current = vertical ? this.Width : this.Height;

			if ( extent <= 0 )
				extent = current > 0 ? current : DefaultExtent;

			if ( extent == current )
				return;

			if ( vertical )
				this.Width = extent;
			else
				this.Height = extent;
		}

		/// <summary>
		/// Resizes a side-docked area to the extent given, and its dock area's Size with it.
		/// </summary>
		internal void SetDockedExtent( int extent )
		{
			if ( this.dockAreaPane == null )
				return;

			bool vertical = this.Dock == DockStyle.Left || this.Dock == DockStyle.Right;
			Size size = this.Size;

			if ( vertical )
				size.Width = extent;
			else
				size.Height = extent;

			this.dockAreaPane.Size = size;
			this.Size = size;
		}

		#endregion // Size

		#region Base Class Overrides

		/// <summary>Lays the elements out and positions the windows.</summary>
		protected override void OnLayout( LayoutEventArgs e )
		{
			base.OnLayout( e );
			this.VerifyLayout();
		}

		/// <summary>Lays the elements out if the pane tree changed, then paints.</summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			this.VerifyLayout();
			base.OnPaint( e );
		}

		/// <summary>Keeps the dock area's Size in step with a side-docked area.</summary>
		protected override void OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged( e );

			if ( this.dockAreaPane != null && this.IsDockedToSide && this.Owner != null && !this.Owner.IsLoadingFromStream && this.dockAreaPane.Size != this.Size )
			{
				this.isSyncingSize = true;

				try
				{
					this.dockAreaPane.Size = this.Size;
				}
				finally
				{
					this.isSyncingSize = false;
				}
			}
		}

		/// <summary>Sizes the area to its pane when docked to a side.</summary>
		protected override void OnDockChanged( EventArgs e )
		{
			base.OnDockChanged( e );
			this.SyncSizeFromPane();
			this.DirtyElements();
		}

		#endregion // Base Class Overrides
	}
}
