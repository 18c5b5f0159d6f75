// Stand-in for the maker's Infragistics.Win Appearance: a small working replacement (called members only).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>An appearance with settable values; each change raises SubObjectPropChanged with the property's flag as id.</summary>
	[Serializable]
	public class Appearance : AppearanceBase, ISerializable
	{
		private static readonly string[] ColorNames = { "BackColor", "BackColor2", "ForeColor", "BorderColor", "BorderColor3DBase" };

		private string key;
		private Color backColor = Color.Empty;
		private Color backColor2 = Color.Empty;
		private Color foreColor = Color.Empty;
		private Color borderColor = Color.Empty;
		private Color borderColor3DBase = Color.Empty;
		private object image;

		/// <summary>Creates an appearance without a key.</summary>
		public Appearance() { }

		/// <summary>Creates an appearance with a key.</summary>
		public Appearance(string key)
		{
			this.key = key;
		}

		/// <summary>Restores an appearance written by <see cref="GetObjectData"/>.</summary>
		protected Appearance(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "Key")
					this.key = (string)Utils.DeserializeProperty(entry, typeof(string), null);
				else if (entry.Name == "ImageIndex")
					this.image = Utils.DeserializeProperty(entry, typeof(int), null);
				else if (entry.Name == "Image")
					this.image = entry.Value;
				else if (Array.IndexOf(ColorNames, entry.Name) >= 0)
					this.ColorOf(entry.Name) = (Color)Utils.DeserializeProperty(entry, typeof(Color), Color.Empty);
			}
		}

		/// <summary>Writes the key and the values that are set.</summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.key != null)
				Utils.SerializeProperty(info, "Key", this.key);

			foreach (string name in ColorNames)
			{
				if (!this.ColorOf(name).IsEmpty)
					Utils.SerializeProperty(info, name, this.ColorOf(name));
			}

			if (this.image != null)
				Utils.SerializeProperty(info, this.image is int ? "ImageIndex" : "Image", this.image);
		}

		private ref Color ColorOf(string name)
		{
			switch (name)
			{
				case "BackColor": return ref this.backColor;
				case "BackColor2": return ref this.backColor2;
				case "ForeColor": return ref this.foreColor;
				case "BorderColor": return ref this.borderColor;
				default: return ref this.borderColor3DBase;
			}
		}

		/// <summary>The key under which an appearances collection finds this appearance.</summary>
		[DefaultValue(null)]
		public string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		/// <inheritdoc/>
		public override Color BackColor
		{
			get { return this.backColor; }
			set { this.Set(ref this.backColor, value, AppearancePropFlags.BackColor); }
		}

		/// <inheritdoc/>
		public override Color BackColor2
		{
			get { return this.backColor2; }
			set { this.Set(ref this.backColor2, value, AppearancePropFlags.BackColor2); }
		}

		/// <inheritdoc/>
		public override Color ForeColor
		{
			get { return this.foreColor; }
			set { this.Set(ref this.foreColor, value, AppearancePropFlags.ForeColor); }
		}

		/// <inheritdoc/>
		public override Color BorderColor
		{
			get { return this.borderColor; }
			set { this.Set(ref this.borderColor, value, AppearancePropFlags.BorderColor); }
		}

		/// <inheritdoc/>
		public override Color BorderColor3DBase
		{
			get { return this.borderColor3DBase; }
			set { this.Set(ref this.borderColor3DBase, value, AppearancePropFlags.BorderColor3DBase); }
		}

		/// <summary>Image: an Image, or an index or key into an image list; null when none.</summary>
		[DefaultValue(null)]
		public override object Image
		{
			get { return this.image; }
			set
			{
				if (this.image == value)
					return;

				this.image = value;
				this.NotifyPropChange(AppearancePropFlags.Image);
			}
		}

		/// <summary>True when any value is set.</summary>
		public bool ShouldSerialize()
		{
			return !this.backColor.IsEmpty || !this.backColor2.IsEmpty || !this.foreColor.IsEmpty ||
				!this.borderColor.IsEmpty || !this.borderColor3DBase.IsEmpty || this.image != null;
		}

		private void Set(ref Color field, Color value, AppearancePropFlags propId)
		{
			if (field == value)
				return;

			field = value;
			this.NotifyPropChange(propId);
		}
	}
}
