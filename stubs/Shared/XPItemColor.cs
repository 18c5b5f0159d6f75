// Stand-in for the maker's Infragistics.Shared XPItemColor: a small working replacement (called members only).
using System;
using System.Drawing;

namespace Infragistics.Shared
{
	/// <summary>Colour helpers.</summary>
	public static class XPItemColor
	{
		/// <summary>
		/// Converts hue (0-360), luminance (0-1) and saturation (0-1), as given by
		/// <see cref="Color.GetHue"/>, <see cref="Color.GetBrightness"/> and <see cref="Color.GetSaturation"/>, to a colour.
		/// </summary>
		public static Color ColorFromHLS(float hue, float luminance, float saturation)
		{
			float l = Math.Max(0f, Math.Min(1f, luminance));
			float s = Math.Max(0f, Math.Min(1f, saturation));

			if (s == 0f)
				return Color.FromArgb(ToByte(l), ToByte(l), ToByte(l));

			float q = l < 0.5f ? l * (1f + s) : l + s - l * s;
			float p = 2f * l - q;
			float h = (((hue % 360f) + 360f) % 360f) / 360f;

			return Color.FromArgb(
				ToByte(HueToRgb(p, q, h + 1f / 3f)),
				ToByte(HueToRgb(p, q, h)),
				ToByte(HueToRgb(p, q, h - 1f / 3f)));
		}

		private static float HueToRgb(float p, float q, float t)
		{
			if (t < 0f) t += 1f;
			if (t > 1f) t -= 1f;
			if (t < 1f / 6f) return p + (q - p) * 6f * t;
			if (t < 0.5f) return q;
			if (t < 2f / 3f) return p + (q - p) * (2f / 3f - t) * 6f;
			return p;
		}

		private static int ToByte(float value)
		{
			return (int)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255f);
		}
	}
}
