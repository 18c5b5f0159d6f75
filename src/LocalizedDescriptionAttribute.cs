using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A <see cref="DescriptionAttribute"/> whose text is looked up in the assembly's resources.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		#region Member Variables

		private bool localized;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new attribute for the given resource key.
		/// </summary>
		/// <param name="key">Resource key of the description.</param>
		public LocalizedDescriptionAttribute( string key ) : base( key )
		{
		}

		#endregion Constructor

		#region Description

		/// <summary>
		/// Returns the localized description.
		/// </summary>
		public override string Description
		{
			get
			{
				if ( !this.localized )
				{
					this.localized = true;
					this.DescriptionValue = SR.GetString( base.Description );
				}

				return base.Description;
			}
		}

		#endregion Description
	}
}
