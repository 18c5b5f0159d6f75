using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The settings of a group pane (<see cref="DockableGroupPane"/>, <see cref="DockAreaPane"/>).
	/// A value left at Default is taken from the parent group and then from the manager's
	/// <see cref="UltraDockManager.DefaultGroupSettings"/>.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class GroupSettings : PaneSettings
	{
		/// <summary>
		/// Creates settings that all take their value from elsewhere.
		/// </summary>
		public GroupSettings()
		{
		}

		/// <summary>
		/// Restores settings written by <see cref="PaneSettings.GetObjectData"/>.
		/// </summary>
		protected GroupSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}
}
