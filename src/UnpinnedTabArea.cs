using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The strip along one side of the host that shows a tab for each unpinned pane of that
	/// side; empty and hidden while no pane of the side is unpinned.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class UnpinnedTabArea : DockControlBase
	{
		#region Member Variables

		private UnpinnedTabGroupsCollection tabGroups = new UnpinnedTabGroupsCollection();

		#endregion // Member Variables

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
		/// Sizes the area to the tabs it shows and shows it only when it has tabs.
		/// </summary>
		internal void UpdateSize()
		{
			int extent = this.tabGroups.Count > 0 ? this.Font.Height + 10 : 0;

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
		/// Lays out a tab per unpinned pane along the strip, tab group after tab group.
		/// </summary>
		internal override void PositionElements( DockControlUIElement mainElement )
		{
			Rectangle rect = mainElement.Rect;
			bool vertical = this.IsVertical;
			int position = 2;
			DockableControlPane flyoutPane = this.Owner != null ? this.Owner.FlyoutPane : null;

			foreach ( UnpinnedTabManager manager in this.tabGroups )
			{
				int[] widths = PaneTabItemUIElement.GetTabWidths( mainElement, new ArrayList( manager.Tabs ), int.MaxValue );

				for ( int i = 0; i < widths.Length; i++ )
				{
					DockablePaneBase pane = (DockablePaneBase)manager.Tabs[ i ];
					PaneTabItemUIElement tab = new PaneTabItemUIElement( mainElement, pane );

					tab.IsSelected = pane == flyoutPane;
					tab.Rect = vertical
						? new Rectangle( rect.X + 1, rect.Y + position, rect.Width - 3, widths[ i ] )
						: new Rectangle( rect.X + position, rect.Y + 1, widths[ i ], rect.Height - 3 );
					mainElement.ChildElements.Add( tab );
					position += widths[ i ];
				}

				position += 8;
			}
		}

		/// <summary>Paints the background in the unpinned tab area appearance.</summary>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;

			if ( this.Owner != null )
				this.Owner.ResolveUnpinnedTabAreaAppearance( ref appData, ref flags );

			using ( Brush brush = new SolidBrush( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ? appData.BackColor : this.BackColor ) )
				e.Graphics.FillRectangle( brush, this.ClientRectangle );
		}

		#endregion // Base Class Overrides
	}
}
