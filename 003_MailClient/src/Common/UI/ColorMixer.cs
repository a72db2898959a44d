using System.Drawing;

namespace MailClient.Common.UI;

public static class ColorMixer
{
	/// <summary>
	/// The colour between two colours: amount 0 gives the first, 1 the second.
	/// </summary>
	public static Color Mix(Color color1, Color color2, float amount)
	{
		float t = Math.Max(0f, Math.Min(1f, amount));
		return Color.FromArgb(
			(int)Math.Round(color1.A + (color2.A - color1.A) * t),
			(int)Math.Round(color1.R + (color2.R - color1.R) * t),
			(int)Math.Round(color1.G + (color2.G - color1.G) * t),
			(int)Math.Round(color1.B + (color2.B - color1.B) * t));
	}

	/// <summary>
	/// Lightens (positive amount, up to 1) or darkens (negative, down to -1) the colour; the change
	/// is relative to the distance left to white or black, so light colours change less when
	/// lightened and dark ones less when darkened.
	/// </summary>
	public static Color ChangeLightnessNonLinear(Color color, float amount)
	{
		float hue = color.GetHue();
		float saturation = color.GetSaturation();
		float lightness = color.GetBrightness();
		float t = Math.Max(-1f, Math.Min(1f, amount));
		lightness = t >= 0 ? lightness + (1f - lightness) * t : lightness + lightness * t;
		Color result = CommonPaintUtils.ColorFromHSL(hue, saturation, lightness);
		return Color.FromArgb(color.A, result);
	}
}
