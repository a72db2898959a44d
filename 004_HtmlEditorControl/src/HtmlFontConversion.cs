using GraphicsUnit = MailClient.HtmlOperations.GraphicsUnit;

namespace HtmlEditorControl;

/// <summary>
/// Converts between real font sizes and the seven HTML font sizes.
/// </summary>
public static class HtmlFontConversion
{
	/// <summary>
	/// Point sizes that the HTML sizes 1 to 7 stand for (10, 13, 16, 18, 24, 32 and 48 pixels).
	/// </summary>
	private static readonly float[] pointSizes = { 7.5f, 10f, 12f, 13.5f, 18f, 24f, 36f };

	/// <summary>
	/// Picks the HTML size whose point size is nearest; pixels are taken at 96 per 72 points.
	/// </summary>
	public static HtmlFontSize FontSizeToHtml(float size, GraphicsUnit unit)
	{
		float points = unit == GraphicsUnit.Pixel ? size * 72f / 96f : size;

		int best = 0;
		for (int i = 1; i < pointSizes.Length; i++)
		{
			if (System.Math.Abs(pointSizes[i] - points) < System.Math.Abs(pointSizes[best] - points))
				best = i;
		}

		return (HtmlFontSize)(best + 1);
	}
}
