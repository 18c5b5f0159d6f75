// Stand-in for the maker's Infragistics.Win AppearanceData: a small working replacement (called members only).
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>Resolved appearance values; remembers which of them have been set.</summary>
	public struct AppearanceData
	{
		private AppearancePropFlags setProps;
		private Color backColor;
		private Color backColor2;
		private Color foreColor;
		private Color borderColor;
		private Color borderColor3DBase;
		private object image;

		/// <summary>Background colour.</summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; this.setProps |= AppearancePropFlags.BackColor; }
		}

		/// <summary>Second background colour.</summary>
		public Color BackColor2
		{
			get { return this.backColor2; }
			set { this.backColor2 = value; this.setProps |= AppearancePropFlags.BackColor2; }
		}

		/// <summary>Text colour.</summary>
		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; this.setProps |= AppearancePropFlags.ForeColor; }
		}

		/// <summary>Border colour.</summary>
		public Color BorderColor
		{
			get { return this.borderColor; }
			set { this.borderColor = value; this.setProps |= AppearancePropFlags.BorderColor; }
		}

		/// <summary>Base colour of 3D borders.</summary>
		public Color BorderColor3DBase
		{
			get { return this.borderColor3DBase; }
			set { this.borderColor3DBase = value; this.setProps |= AppearancePropFlags.BorderColor3DBase; }
		}

		/// <summary>Image: an Image, or an index or key into an image list.</summary>
		public object Image
		{
			get { return this.image; }
			set { this.image = value; this.setProps |= AppearancePropFlags.Image; }
		}

		/// <summary>True when every property in <paramref name="property"/> has been set.</summary>
		public bool HasPropertyBeenSet(AppearancePropFlags property)
		{
			return (this.setProps & property) == property;
		}
	}
}
