using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// Measures texts with TextRenderer and keeps the sizes, so the painting of list rows measures
/// every text (of a font) once. The cache is emptied when it holds more than its capacity.
/// </summary>
public class MeasureTextCache
{
	private readonly Size proposedSize;
	private readonly TextFormatFlags flags;
	private readonly int capacity;
	private readonly Dictionary<(string fontName, float fontSize, FontStyle style, string text), Size> sizes = new Dictionary<(string, float, FontStyle, string), Size>();

	public MeasureTextCache(Size proposedSize, TextFormatFlags flags, int capacity)
	{
		this.proposedSize = proposedSize;
		this.flags = flags;
		this.capacity = Math.Max(1, capacity);
	}

	/// <summary>
	/// The size of the text in the font.
	/// </summary>
	public Size GetSize(Graphics graphics, Font font, string text)
	{
		text ??= string.Empty;
		var key = (font.Name, font.Size, font.Style, text);
		if (sizes.TryGetValue(key, out Size size))
			return size;
		if (sizes.Count >= capacity)
			sizes.Clear();
		size = graphics != null
			? TextRenderer.MeasureText(graphics, text, font, proposedSize, flags)
			: TextRenderer.MeasureText(text, font, proposedSize, flags);
		sizes[key] = size;
		return size;
	}
}
