using System;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Helpers shared by the tab managers and the manager.
	/// </summary>
	internal static class Utilities
	{
		#region TabManagerChangeType

		/// <summary>
		/// What a change requires the tab managers to recompute.
		/// </summary>
		internal enum TabManagerChangeType
		{
			/// <summary>Nothing.</summary>
			None,
			/// <summary>The font of the tabs, so their sizes.</summary>
			Font,
			/// <summary>The images of the tabs, so their sizes.</summary>
			Image,
			/// <summary>The style or arrangement of the tabs.</summary>
			Layout,
			/// <summary>Colors only: a redraw is enough.</summary>
			Appearance,
			/// <summary>Everything.</summary>
			All
		}

		#endregion // TabManagerChangeType

		#region GetTabChangeType

		/// <summary>
		/// Returns what a change of the property requires of the tab managers.
		/// </summary>
		internal static TabManagerChangeType GetTabChangeType( PropertyIds propId )
		{
			switch ( propId )
			{
				case PropertyIds.ImageList:
				case PropertyIds.ImageSizeTab:
				case PropertyIds.ScaleImages:
				case PropertyIds.ImageTransparentColor:
					return TabManagerChangeType.Image;
				case PropertyIds.WindowStyle:
				case PropertyIds.UnpinnedTabStyle:
				case PropertyIds.CompressUnpinnedTabs:
				case PropertyIds.Size:
					return TabManagerChangeType.Layout;
				case PropertyIds.Appearances:
				case PropertyIds.HotTracking:
				case PropertyIds.SplitterBarAppearance:
				case PropertyIds.UnpinnedTabAreaAppearance:
					return TabManagerChangeType.Appearance;
				default:
					return TabManagerChangeType.All;
			}
		}

		/// <summary>
		/// Returns what a change reported through a settings object requires of the tab
		/// managers, judged by the property that started the change.
		/// </summary>
		internal static TabManagerChangeType GetTabChangeType( PropertyIds propId, PropChangeInfo propChange )
		{
			if ( propChange == null )
				return GetTabChangeType( propId );

			PropChangeInfo trigger = propChange.FindTrigger( null );

			if ( trigger != null && trigger.PropId is PropertyIds && (PropertyIds)trigger.PropId != propId )
				return GetTabChangeType( (PropertyIds)trigger.PropId );

			if ( trigger != null && trigger.Source is AppearanceBase )
				return TabManagerChangeType.Appearance;

			return TabManagerChangeType.All;
		}

		#endregion // GetTabChangeType

		#region CreateLargestFont

		/// <summary>
		/// Returns a new font large enough for the text of every appearance: the base font,
		/// bold when an appearance sets font data (the bold states of tabs).
		/// </summary>
		internal static Font CreateLargestFont( AppearanceData[] appearances, Font baseFont )
		{
			if ( baseFont == null )
				return null;

			FontStyle style = baseFont.Style;

			if ( appearances != null )
			{
				foreach ( AppearanceData appData in appearances )
				{
					if ( appData.HasPropertyBeenSet( AppearancePropFlags.FontData ) )
						style |= FontStyle.Bold;
				}
			}

			return new Font( baseFont, style );
		}

		#endregion // CreateLargestFont
	}
}
