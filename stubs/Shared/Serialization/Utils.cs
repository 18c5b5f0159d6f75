// Stand-in for the maker's Infragistics.Shared.Serialization Utils: a small working replacement (called members only).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// Writes and reads property values in a form that survives both the binary and the SOAP formatter:
	/// enums as their number, standard cursors as their <see cref="Cursors"/> name, values with a string
	/// converter (Color, Size, Point...) as invariant strings.
	/// </summary>
	public static class Utils
	{
		/// <summary>Adds <paramref name="value"/> to <paramref name="info"/> under <paramref name="name"/>.</summary>
		public static void SerializeProperty(SerializationInfo info, string name, object value)
		{
			if (value is Enum)
				value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
			else if (value is Cursor)
			{
				foreach (PropertyInfo property in typeof(Cursors).GetProperties(BindingFlags.Public | BindingFlags.Static))
				{
					if (property.GetValue(null, null) == value)
						value = property.Name;
				}
			}
			else if (value != null && !(value is IConvertible))
			{
				TypeConverter converter = TypeDescriptor.GetConverter(value);

				if (converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
				{
					try
					{
						string text = converter.ConvertToInvariantString(value);

						// Only a text that reads back is kept; otherwise the object itself is stored.
						if (text != null && converter.ConvertFromInvariantString(text) != null)
							value = text;
					}
					catch (Exception)
					{
					}
				}
			}

			info.AddValue(name, value);
		}

		/// <summary>
		/// Returns the value of <paramref name="entry"/> converted to <paramref name="type"/>,
		/// or <paramref name="currentValue"/> when it cannot be converted.
		/// </summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object currentValue)
		{
			object value = entry.Value;

			if (value == null)
				return type.IsValueType ? currentValue : null;

			if (type.IsInstanceOfType(value))
				return value;

			try
			{
				string text = value as string;

				if (type.IsEnum)
					return text != null ? Enum.Parse(type, text) : Enum.ToObject(type, value);

				if (typeof(IConvertible).IsAssignableFrom(type) && value is IConvertible)
					return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

				if (text != null && type == typeof(Cursor))
				{
					PropertyInfo property = typeof(Cursors).GetProperty(text, BindingFlags.Public | BindingFlags.Static);
					return property == null ? currentValue : property.GetValue(null, null);
				}

				if (text != null)
					return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text) ?? currentValue;
			}
			catch (Exception)
			{
			}

			return currentValue;
		}
	}
}
