// Stand-in for the maker's Infragistics.Win AppearanceBase: a small working replacement (called members only).
using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>A set of appearance values that can be merged into an <see cref="AppearanceData"/>.</summary>
	[Serializable]
	public abstract class AppearanceBase
	{
		/// <summary>Raised when a property of this appearance changes.</summary>
		[field: NonSerialized]
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		#region Properties

		/// <summary>Background colour (Empty = not set).</summary>
		public abstract Color BackColor { get; set; }

		/// <summary>Second background colour (Empty = not set).</summary>
		public abstract Color BackColor2 { get; set; }

		/// <summary>Text colour (Empty = not set).</summary>
		public abstract Color ForeColor { get; set; }

		/// <summary>Border colour (Empty = not set).</summary>
		public abstract Color BorderColor { get; set; }

		/// <summary>Base colour of 3D borders (Empty = not set).</summary>
		public abstract Color BorderColor3DBase { get; set; }

		/// <summary>Image: an Image, or an index or key into an image list; null when none.</summary>
		public abstract object Image { get; set; }

		#endregion Properties

		#region MergeData

		/// <summary>Copies each set value that is requested and not yet set in the data, clearing its requested flag.</summary>
		public void MergeData(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if (Take(ref appData, ref requestedProps, AppearancePropFlags.BackColor, !this.BackColor.IsEmpty))
				appData.BackColor = this.BackColor;
			if (Take(ref appData, ref requestedProps, AppearancePropFlags.BackColor2, !this.BackColor2.IsEmpty))
				appData.BackColor2 = this.BackColor2;
			if (Take(ref appData, ref requestedProps, AppearancePropFlags.ForeColor, !this.ForeColor.IsEmpty))
				appData.ForeColor = this.ForeColor;
			if (Take(ref appData, ref requestedProps, AppearancePropFlags.BorderColor, !this.BorderColor.IsEmpty))
				appData.BorderColor = this.BorderColor;
			if (Take(ref appData, ref requestedProps, AppearancePropFlags.BorderColor3DBase, !this.BorderColor3DBase.IsEmpty))
				appData.BorderColor3DBase = this.BorderColor3DBase;
			if (Take(ref appData, ref requestedProps, AppearancePropFlags.Image, this.Image != null))
				appData.Image = this.Image;
		}

		private static bool Take(ref AppearanceData appData, ref AppearancePropFlags requestedProps, AppearancePropFlags flag, bool isSet)
		{
			if (!isSet || (requestedProps & flag) == 0 || appData.HasPropertyBeenSet(flag))
				return false;

			requestedProps &= ~flag;
			return true;
		}

		#endregion MergeData

		/// <summary>Raises <see cref="SubObjectPropChanged"/> for <paramref name="propId"/>.</summary>
		protected void NotifyPropChange(Enum propId)
		{
			this.SubObjectPropChanged?.Invoke(new PropChangeInfo(this, propId, null));
		}
	}
}
