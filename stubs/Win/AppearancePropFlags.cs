// Stand-in for the maker's Infragistics.Win AppearancePropFlags: a small working replacement (called members only).
using System;

namespace Infragistics.Win
{
	/// <summary>The properties of an appearance, as flags.</summary>
	[Flags]
	public enum AppearancePropFlags
	{
		BackColor = 0x1,
		BackColor2 = 0x2,
		ForeColor = 0x4,
		BorderColor = 0x8,
		BorderColor3DBase = 0x10,
		Image = 0x20,
		FontData = 0x40,
		FontSizeInPoints = 0x80,
		AllRender = 0xFF,
	}
}
