using System.Globalization;
using System.Resources;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Looks up the localizable strings of this assembly (Strings.resx).
	/// </summary>
	internal static class SR
	{
		#region Member Variables

		private static readonly ResourceManager resources =
			new ResourceManager( "Infragistics.Win.UltraWinDock.Strings", typeof( SR ).Assembly );

		#endregion Member Variables

		#region GetString

		/// <summary>
		/// Returns the string stored under the given name, or the name itself when there is none.
		/// </summary>
		/// <param name="name">Resource key.</param>
		public static string GetString( string name )
		{
			string value = resources.GetString( name, CultureInfo.CurrentUICulture );
			return value != null ? value : name;
		}

		/// <summary>
		/// Returns the string stored under the given name, formatted with the given arguments.
		/// </summary>
		/// <param name="name">Resource key.</param>
		/// <param name="args">Format arguments.</param>
		public static string GetString( string name, params object[] args )
		{
			return string.Format( CultureInfo.CurrentCulture, GetString( name ), args );
		}

		#endregion GetString
	}
}
