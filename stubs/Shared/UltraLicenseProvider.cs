// Stand-in for the maker's Infragistics.Shared UltraLicenseProvider: a small working replacement (called members only).
using System;
using System.ComponentModel;
using System.IO;

namespace Infragistics.Shared
{
	/// <summary>
	/// Licence provider that never grants a licence: it names the licence file it would look for and
	/// always throws <see cref="FileNotFoundException"/>, so the component runs with a null licence.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>Always throws <see cref="FileNotFoundException"/> naming the licence file for the type.</summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			string location = type == null ? null : type.Assembly.Location;
			string folder = string.IsNullOrEmpty(location) ? string.Empty : Path.GetDirectoryName(location);
			string file = Path.Combine(folder, (type == null ? "unknown" : type.FullName) + ".lic");

			// Nothing is read: no key exists, and this stand-in has no means to validate one.
			throw new FileNotFoundException("No licence is available for this component.", file);
		}
	}
}
