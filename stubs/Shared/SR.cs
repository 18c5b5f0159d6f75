// Stand-in for the maker's Infragistics.Shared SR: a small working replacement (called members only).
using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>Reads localized strings from the embedded Infragistics.Shared.Strings table.</summary>
	public static class SR
	{
		private static readonly ResourceManager resources =
			new ResourceManager("Infragistics.Shared.Strings", typeof(SR).Assembly);

		/// <summary>Returns the string stored under <paramref name="name"/>, or the name itself when missing.</summary>
		public static string GetString(string name)
		{
			string value = resources.GetString(name);
			return value ?? name;
		}
	}
}
