using System;
using System.Collections;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The tabs of the unpinned panes of one group, shown in an <see cref="UnpinnedTabArea"/>.
	/// </summary>
	internal class UnpinnedTabManager : TabManagerBase
	{
		#region Member Variables

		private UnpinnedTabArea tabArea;
		private ArrayList tabs = new ArrayList();
		private DockableControlPane selectedTab;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the tab group of the group's unpinned panes in the tab area.
		/// </summary>
		internal UnpinnedTabManager( UnpinnedTabArea tabArea, DockableGroupPane group ) : base( group )
		{
			this.tabArea = tabArea;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The unpinned panes of the group, in the order they were unpinned.
		/// </summary>
		public override IList Tabs
		{
			get { return this.tabs; }
		}

		/// <summary>
		/// The tab of the group shown in full when the tabs are compressed: the pane last flown
		/// out, else the first.
		/// </summary>
		internal DockableControlPane SelectedTab
		{
			get { return this.selectedTab; }
			set { this.selectedTab = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Redraws the tab area.
		/// </summary>
		public override void Dirty( bool fonts, bool images, bool invalidate )
		{
			if ( invalidate && this.tabArea != null )
				this.tabArea.DirtyElements();
		}

		#endregion // Methods
	}
}
