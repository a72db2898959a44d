using System.Drawing;
using System.Globalization;

namespace MailClient.Common.UI;

public static class ColorExtensions
{
	/// <summary>
	/// True when the colour's perceived brightness (YIQ) is below the middle.
	/// </summary>
	public static bool IsDarkColor(this Color color)
	{
		return GetYiq(color) < 128;
	}

	public static bool IsTransparent(this Color color)
	{
		return color.A == 0;
	}

	/// <summary>
	/// Compares the ARGB values only, so a named colour equals the same unnamed one.
	/// </summary>
	public static bool ARGBEquals(this Color color, Color other)
	{
		return color.ToArgb() == other.ToArgb();
	}

	public static bool ARGBEquals(this Color? color, Color other)
	{
		return color.HasValue && color.Value.ToArgb() == other.ToArgb();
	}

	/// <summary>
	/// The difference of perceived brightness (YIQ, 0 to 255) between two colours.
	/// </summary>
	public static int GetYiqContrast(this Color color, Color other)
	{
		return Math.Abs(GetYiq(color) - GetYiq(other));
	}

	/// <summary>
	/// The colour for CSS: #rrggbb, or rgba(...) when it is not opaque.
	/// </summary>
	public static string ToHtml(this Color color)
	{
		if (color.A == 255)
		{
			return string.Format(CultureInfo.InvariantCulture, "#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
		}
		return string.Format(CultureInfo.InvariantCulture, "rgba({0}, {1}, {2}, {3})", color.R, color.G, color.B, Math.Round(color.A / 255.0, 3));
	}

	private static int GetYiq(Color color)
	{
		return (color.R * 299 + color.G * 587 + color.B * 114) / 1000;
	}
}
