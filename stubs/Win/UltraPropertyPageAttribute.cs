// Stand-in for the maker's Infragistics.Win UltraPropertyPageAttribute: a small working replacement (called members only).
using System;

namespace Infragistics.Win
{
	/// <summary>Names a property page shown for a component at design time.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class UltraPropertyPageAttribute : Attribute
	{
		/// <summary>Creates the attribute for a page named <paramref name="name"/> of type <paramref name="propertyPageType"/>.</summary>
		public UltraPropertyPageAttribute(string name, Type propertyPageType)
		{
			this.Name = name;
			this.PropertyPageType = propertyPageType;
		}

		/// <summary>The page name.</summary>
		public string Name { get; }

		/// <summary>The page type.</summary>
		public Type PropertyPageType { get; }
	}
}
