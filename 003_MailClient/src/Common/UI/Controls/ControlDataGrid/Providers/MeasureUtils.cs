using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid.Providers;

/// <summary>
/// Text measuring of the grid: the width of a single line as the grid draws it (no padding, no
/// prefix characters).
/// </summary>
public static class MeasureUtils
{
	private const TextFormatFlags LineFlags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;

	private static readonly Size Unbounded = new Size(int.MaxValue, int.MaxValue);

	private static float screenScale;

	/// <summary>
	/// Screen pixels per unscaled pixel: the screen's dots per inch over 96.
	/// </summary>
	public static float ScreenScale
	{
		get
		{
			if (screenScale <= 0)
			{
				using (var graphics = CreateMeasureGraphics())
					screenScale = graphics.DpiX > 0 ? graphics.DpiX / 96f : 1f;
			}
			return screenScale;
		}
	}

	/// <summary>
	/// A graphics of the screen to measure with, without a control's window.
	/// </summary>
	public static Graphics CreateMeasureGraphics()
	{
		return Graphics.FromHwnd(IntPtr.Zero);
	}

	/// <summary>
	/// Width of the text drawn on one line in the font.
	/// </summary>
	public static int MeasureLineWidth(string text, Font font)
	{
		return string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(text, font, Unbounded, LineFlags).Width;
	}

	/// <summary>
	/// Width of the text drawn on one line in the font on the graphics.
	/// </summary>
	public static int MeasureLineWidth(IDeviceContext graphics, string text, Font font)
	{
		return string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(graphics, text, font, Unbounded, LineFlags).Width;
	}
}
