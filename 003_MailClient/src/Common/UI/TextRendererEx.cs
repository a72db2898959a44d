/*
 * Wraps the WinForms TextRenderer draw and measure calls so that each string first passes through
 * Prepare. When DisableWindowsEmojiRendering is set, Prepare strips the emoji presentation
 * selector. The flag is static and shared by every caller, and drawing and measuring both read it,
 * so measured sizes match the drawn text. DrawTextWithHighlightAndOffset fills the background
 * first, then paints a highlight for each match of each word, and draws the text last so it lies
 * on top of both fills.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI;

/// <summary>
/// GDI text drawing (TextRenderer) with the application's additions: optional plain emoji and
/// highlighted search words.
/// </summary>
public static class TextRendererEx
{
	/// <summary>
	/// U+FE0F is the variation selector that asks for emoji-style presentation of the character
	/// before it.
	/// </summary>
	private const char EmojiPresentationSelector = '\uFE0F';

	/// <summary>
	/// When set, emoji are drawn as plain text glyphs (the emoji presentation selector is dropped).
	/// </summary>
	public static bool DisableWindowsEmojiRendering { get; set; }

	public static void DrawText(IDeviceContext dc, string text, Font font, Rectangle bounds, Color foreColor, TextFormatFlags flags)
	{
		TextRenderer.DrawText(dc, Prepare(text), font, bounds, foreColor, flags);
	}

	public static void DrawText(IDeviceContext dc, string text, Font font, Point point, Color foreColor, TextFormatFlags flags)
	{
		TextRenderer.DrawText(dc, Prepare(text), font, point, foreColor, flags);
	}

	/// <summary>
	/// Measures the prepared string, so the size fits what the DrawText overloads draw while the
	/// flag is set.
	/// </summary>
	public static Size MeasureText(string text, Font font, Size proposedSize, TextFormatFlags flags)
	{
		return TextRenderer.MeasureText(Prepare(text), font, proposedSize, flags);
	}

	/// <summary>
	/// Draws one line of text, shifted right by offset pixels, with every occurrence of the words
	/// (case-insensitive) on a highlight background.
	/// </summary>
	public static void DrawTextWithHighlightAndOffset(Graphics graphics, string text, IEnumerable<string> highlightWords, int offset, Font font, Rectangle bounds, Color textColor, Color backColor, Color highlightColor, TextFormatFlags flags)
	{
		// Null text is drawn as empty. The text is prepared once here, so the highlight positions
		// are measured on the same string that is drawn.
		text = Prepare(text ?? string.Empty);
		// The text area starts offset pixels to the right, and its width is clamped at zero. For
		// example, width 50 with offset 80 gives 0 rather than -30.
		var textBounds = new Rectangle(bounds.X + offset, bounds.Y, Math.Max(0, bounds.Width - offset), bounds.Height);
		// A fully transparent back colour skips the fill. Otherwise the fill covers the whole
		// bounds, including the offset strip.
		if (backColor.A > 0)
		{
			using (var brush = new SolidBrush(backColor))
			{
				graphics.FillRectangle(brush, bounds);
			}
		}

		if (highlightWords != null && highlightColor.A > 0 && text.Length > 0)
		{
			// Measures without padding on a single line, and drops the ellipsis flags so that a
			// prefix is measured at its full width rather than shortened.
			TextFormatFlags measureFlags = (flags | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine) & ~(TextFormatFlags.EndEllipsis | TextFormatFlags.WordEllipsis | TextFormatFlags.PathEllipsis);
			// The padded width of a space minus its unpadded width is the horizontal padding
			// TextRenderer adds; half of it shifts each highlight right. This is zero when the
			// caller already passed NoPadding.
			int padding = (flags & TextFormatFlags.NoPadding) == 0 ? TextRenderer.MeasureText(graphics, " ", font, Size.Empty, TextFormatFlags.Default).Width - TextRenderer.MeasureText(graphics, " ", font, Size.Empty, TextFormatFlags.NoPadding).Width : 0;
			var proposed = new Size(int.MaxValue, bounds.Height);
			using (var brush = new SolidBrush(highlightColor))
			{
				foreach (string word in highlightWords.Where(w => !string.IsNullOrEmpty(w)))
				{
					int index = 0;
					// The search resumes after each match, so overlapping matches are skipped. For
					// example, "aa" in "aaa" is highlighted only at index 0.
					while ((index = text.IndexOf(word, index, StringComparison.CurrentCultureIgnoreCase)) >= 0)
					{
						// The highlight's x offset is the measured width of the text before the
						// match.
						int start = index == 0 ? 0 : TextRenderer.MeasureText(graphics, text.Substring(0, index), font, proposed, measureFlags).Width;
						int width = TextRenderer.MeasureText(graphics, text.Substring(index, word.Length), font, proposed, measureFlags).Width;
						var rect = new Rectangle(textBounds.X + padding / 2 + start, textBounds.Y, width, textBounds.Height);
						// The highlight is clipped to the text area, so a match past the right
						// edge paints nothing.
						rect.Intersect(textBounds);
						if (!rect.IsEmpty)
						{
							graphics.FillRectangle(brush, rect);
						}
						index += word.Length;
					}
				}
			}
		}

		TextRenderer.DrawText(graphics, text, font, textBounds, textColor, flags);
	}

	private static string Prepare(string text)
	{
		if (DisableWindowsEmojiRendering && text != null && text.IndexOf(EmojiPresentationSelector) >= 0)
		{
			return text.Replace(EmojiPresentationSelector.ToString(), string.Empty);
		}
		return text;
	}
}
