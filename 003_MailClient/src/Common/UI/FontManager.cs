using System.Drawing;

namespace MailClient.Common.UI;

/// <summary>
/// The font of the user interface (the user may override it in the settings).
/// </summary>
public static class FontManager
{
	private static Font uiFont;

	/// <summary>
	/// The system's message font.
	/// </summary>
	public static Font DefaultUIFont => SystemFonts.MessageBoxFont ?? SystemFonts.DefaultFont;

	public static Font UIFont
	{
		get => uiFont ?? DefaultUIFont;
		set => uiFont = value;
	}

	/// <summary>
	/// The font of captions and headings: the semibold variant of the font, a third larger.
	/// </summary>
	public static Font GetCaptionFont(Font font)
	{
		return FontCache.TryCreateSemiboldFont(font.FontFamily.Name, FontCache.RoundSize(font.SizeInPoints * 4f / 3f));
	}
}
