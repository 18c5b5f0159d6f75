using System;
using System.Collections;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The tabs of a group pane: by default the shown child panes of a tab or sliding group.
	/// </summary>
	public class TabManagerBase
	{
		#region Member Variables

		private DockableGroupPane group;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the tab manager of the group.
		/// </summary>
		public TabManagerBase( DockableGroupPane group )
		{
			this.group = group;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The group whose panes are the tabs.
		/// </summary>
		public DockableGroupPane Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// The tabs, each a <see cref="DockablePaneBase"/>.
		/// </summary>
		public virtual IList Tabs
		{
			get
			{
				ArrayList tabs = new ArrayList();

				if ( this.group != null )
				{
					foreach ( DockablePaneBase pane in this.group.Panes )
					{
						if ( WindowDockingArea.IsPaneShown( pane ) )
							tabs.Add( pane );
					}
				}

				return tabs;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Marks the tab metrics as stale and redraws the control that shows the tabs.
		/// </summary>
		public virtual void Dirty( bool fonts, bool images, bool invalidate )
		{
			DockControlBase control = this.group != null ? this.group.ContainingControl : null;

			if ( control != null && invalidate )
				control.DirtyElements();
		}

		/// <summary>
		/// Reacts to a change that touches the tabs.
		/// </summary>
		internal void DirtyTabInfo( Utilities.TabManagerChangeType changeType )
		{
			if ( changeType != Utilities.TabManagerChangeType.None )
				this.Dirty( true, true, true );
		}

		#endregion // Methods
	}
}
