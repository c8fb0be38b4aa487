/*
 * Builds a WPF Color from channel values in the inclusive 0.0 to 1.0 range, scaling each by 255
 * and rounding to a byte. FromRGB forwards to FromARGB with alpha fixed at 1, which gives full
 * opacity.
 */
using NeverTranslateNS;
using System;
using System.Windows.Media;

namespace WPFPropertiesPanel.Helpers
{
	public static class DoublesToColorConverter
	{
		public static Color FromARGB(double alpha, double red, double green, double blue)
		{
			// Bounds are inclusive, so 0 and 1 are accepted; the message quotes the offending
			// value, not the parameter name.
			if (alpha < 0 || alpha > 1)
			{
				throw new ArgumentException(NeverTranslateClass.NeverTranslate($"{alpha} must be a value between 0.0 and 1.0"));
			}

			if (red < 0 || red > 1)
			{
				throw new ArgumentException(NeverTranslateClass.NeverTranslate($"{red} must be a value between 0.0 and 1.0"));
			}

			if (green < 0 || green > 1)
			{
				throw new ArgumentException(NeverTranslateClass.NeverTranslate($"{green} must be a value between 0.0 and 1.0"));
			}

			if (blue < 0 || blue > 1)
			{
				throw new ArgumentException(NeverTranslateClass.NeverTranslate($"{blue} must be a value between 0.0 and 1.0"));
			}

			// Math.Round rounds halves to even: 0.5 * 255 = 127.5 becomes 128, 1.0 becomes 255 and
			// 0.0 becomes 0.
			return Color.FromArgb(
						(byte)Math.Round((alpha * 255)),
						(byte)Math.Round((red * 255)),
						(byte)Math.Round((green * 255)),
						(byte)Math.Round((blue * 255)));
		}

		public static Color FromRGB(double red, double green, double blue)
		{
			return DoublesToColorConverter.FromARGB(
						1,
						red,
						green,
						blue);
		}
	}
}
