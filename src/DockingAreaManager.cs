using System;
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Keeps the z-order of the children of a host that holds docking areas, so that the
	/// controls dock in the right nesting: the user's edge-docked controls outermost, then the
	/// unpinned tab areas, the docking areas, and the filled and undocked controls innermost.
	/// </summary>
	internal static class DockingAreaManager
	{
		#region Constants

		/// <summary>Priority of the left and right unpinned tab areas.</summary>
		internal const int PRIORITY_LEVEL_UNPINNED_TAB_AREA_VERTICAL = 3001;

		/// <summary>Priority of the top and bottom unpinned tab areas.</summary>
		internal const int PRIORITY_LEVEL_UNPINNED_TAB_AREA_HORIZONTAL = 3000;

		/// <summary>Priority of the outermost docking area; each later dock area is one less.</summary>
		internal const int PRIORITY_LEVEL_DOCKED_WINDOW = 2000;

		private const int PRIORITY_LEVEL_USER_DOCKED = 10000;
		private const int PRIORITY_LEVEL_FILL = -1000;
		private const int PRIORITY_LEVEL_AUTOHIDE = -2000;

		#endregion // Constants

		#region Member Variables

		// registered parent -> number of registrations
		private static Hashtable parents = new Hashtable();
		private static bool isOrdering;

		#endregion // Member Variables

		#region RegisterDockingAreaParent

		/// <summary>
		/// Starts keeping the z-order of the children of the parent.
		/// </summary>
		internal static void RegisterDockingAreaParent( ContainerControl parent )
		{
			if ( parent == null )
				return;

			object count = parents[ parent ];
			parents[ parent ] = count == null ? 1 : (int)count + 1;

			if ( count == null )
				parent.Layout += new LayoutEventHandler( OnParentLayout );

			VerifyZOrder( parent );
		}

		#endregion // RegisterDockingAreaParent

		#region UnregisterDockingAreaParent

		/// <summary>
		/// Stops keeping the z-order of the children of the parent.
		/// </summary>
		internal static void UnregisterDockingAreaParent( ContainerControl parent )
		{
			if ( parent == null || !parents.Contains( parent ) )
				return;

			int count = (int)parents[ parent ] - 1;

			if ( count > 0 )
			{
				parents[ parent ] = count;
				return;
			}

			parents.Remove( parent );
			parent.Layout -= new LayoutEventHandler( OnParentLayout );
		}

		#endregion // UnregisterDockingAreaParent

		#region GetPriorityLevel

		/// <summary>
		/// Returns the docking priority of a control: the higher, the further out it docks.
		/// </summary>
		internal static int GetPriorityLevel( Control control )
		{
			if ( control is AutoHideControl )
				return PRIORITY_LEVEL_AUTOHIDE;

			if ( control.Dock == DockStyle.None || control.Dock == DockStyle.Fill )
				return PRIORITY_LEVEL_FILL;

			if ( control is UnpinnedTabArea )
			{
				return control.Dock == DockStyle.Left || control.Dock == DockStyle.Right
					? PRIORITY_LEVEL_UNPINNED_TAB_AREA_VERTICAL
					: PRIORITY_LEVEL_UNPINNED_TAB_AREA_HORIZONTAL;
			}

			WindowDockingArea area = control as WindowDockingArea;

			if ( area != null )
				return PRIORITY_LEVEL_DOCKED_WINDOW - GetDockAreaIndex( area );

			return PRIORITY_LEVEL_USER_DOCKED;
		}

		private static int GetDockAreaIndex( WindowDockingArea area )
		{
			if ( area.Owner == null || area.DockAreaPane == null )
				return 0;

			int index = 0;

			foreach ( DockAreaPane pane in area.Owner.DockAreas )
			{
				if ( pane == area.DockAreaPane )
					return Math.Min( index, 999 );

				index++;
			}

			return 0;
		}

		#endregion // GetPriorityLevel

		#region VerifyZOrder

		private static void OnParentLayout( object sender, LayoutEventArgs e )
		{
			VerifyZOrder( sender as Control );
		}

		/// <summary>
		/// Orders the children of the parent by ascending priority (index 0 is docked last),
		/// keeping the order of children of the same priority.
		/// </summary>
		internal static void VerifyZOrder( Control parent )
		{
			if ( isOrdering || parent == null || parent.IsDisposed || parent.Disposing )
				return;

			int count = parent.Controls.Count;
			Control[] controls = new Control[ count ];
			int[] levels = new int[ count ];

			for ( int i = 0; i < count; i++ )
			{
				controls[ i ] = parent.Controls[ i ];
				levels[ i ] = GetPriorityLevel( controls[ i ] );
			}

			// stable insertion sort
			bool changed = false;

			for ( int i = 1; i < count; i++ )
			{
				Control c = controls[ i ];
				int level = levels[ i ];
				int j = i - 1;

				while ( j >= 0 && levels[ j ] > level )
				{
					controls[ j + 1 ] = controls[ j ];
					levels[ j + 1 ] = levels[ j ];
					j--;
					changed = true;
				}

				controls[ j + 1 ] = c;
				levels[ j + 1 ] = level;
			}

			if ( !changed )
				return;

			isOrdering = true;

			try
			{
				for ( int i = 0; i < count; i++ )
				{
					if ( parent.Controls.GetChildIndex( controls[ i ] ) != i )
						parent.Controls.SetChildIndex( controls[ i ], i );
				}
			}
			finally
			{
				isOrdering = false;
			}
		}

		#endregion // VerifyZOrder
	}
}
