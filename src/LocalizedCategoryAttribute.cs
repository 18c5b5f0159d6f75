using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A <see cref="CategoryAttribute"/> whose name is looked up in the assembly's resources.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		#region Constructor

		/// <summary>
		/// Initializes a new attribute for the given resource key.
		/// </summary>
		/// <param name="key">Resource key of the category.</param>
		public LocalizedCategoryAttribute( string key ) : base( key )
		{
		}

		#endregion Constructor

		#region GetLocalizedString

		/// <summary>
		/// Returns the localized category name for the key.
		/// </summary>
		/// <param name="value">Resource key.</param>
		protected override string GetLocalizedString( string value )
		{
			return SR.GetString( value );
		}

		#endregion GetLocalizedString
	}
}
