// Stand-in for the maker's Infragistics.Shared UltraLicenseAttribute: a small working replacement (called members only).
using System;

namespace Infragistics.Shared
{
	/// <summary>Names the product a licensed component belongs to.</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class UltraLicenseAttribute : Attribute
	{
		/// <summary>Creates the attribute for the named product.</summary>
		public UltraLicenseAttribute(string productName)
		{
			this.ProductName = productName;
		}

		/// <summary>The product name.</summary>
		public string ProductName { get; }
	}
}
