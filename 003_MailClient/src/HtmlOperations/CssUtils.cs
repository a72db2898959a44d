using System.Globalization;

namespace MailClient.HtmlOperations;

/// <summary>
/// Helpers for writing CSS.
/// </summary>
public static class CssUtils
{
	/// <summary>
	/// The colour (an ARGB value) as a CSS rgba() colour; alpha (0 to 1) replaces the colour's own
	/// alpha when given.
	/// </summary>
	public static string ColorToCSS(int argb, double? alpha = null)
	{
		int a = (argb >> 24) & 0xFF;
		int r = (argb >> 16) & 0xFF;
		int g = (argb >> 8) & 0xFF;
		int b = argb & 0xFF;
		double opacity = alpha ?? a / 255.0;
		return string.Format(CultureInfo.InvariantCulture, "rgba({0}, {1}, {2}, {3:0.###})", r, g, b, opacity);
	}
}
