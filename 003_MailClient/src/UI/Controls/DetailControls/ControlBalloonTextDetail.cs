using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MailClient.UI.Controls.DetailControls;

/// <summary>
/// A balloon that shows a caption (bold) and lines of a caption and a text in two columns, or,
/// without lines, its Text. Texts are broken into lines that fit the width; link lines open
/// their address when clicked.
/// </summary>
public class ControlBalloonTextDetail : ControlBalloonDetail
{
	/// <summary>
	/// A line of the balloon: a caption and its text.
	/// </summary>
	public class TextRecord
	{
		public TextRecord(string key, string text)
		{
			Key = key ?? string.Empty;
			Text = text ?? string.Empty;
		}

		/// <summary>
		/// A line shown on at most <paramref name="maxLines"/> lines (instead of the default).
		/// </summary>
		public TextRecord(string key, string text, int maxLines) : this(key, text)
		{
			MaxLines = maxLines;
		}

		/// <summary>
		/// A path whose parts are separated by <paramref name="delimiter"/>: it is broken after a
		/// delimiter when it does not fit.
		/// </summary>
		public TextRecord(string key, string text, char delimiter) : this(key, text)
		{
			Delimiter = delimiter;
		}

		public string Key { get; }

		public string Text { get; }

		/// <summary>The most lines the text takes; null for the control's default.</summary>
		public int? MaxLines { get; }

		/// <summary>Where a path may be broken besides spaces; null for plain text.</summary>
		public char? Delimiter { get; }
	}

	private const int DefaultMaxLines = 5;
	private const int ColumnSpacing = 8;

	private readonly List<TextRecordCache> records = new List<TextRecordCache>();
	private string caption = string.Empty;
	private Font? captionFont;
	private Rectangle captionRect;

	/// <summary>
	/// The height of a line of text.
	/// </summary>
	protected int realFontHeight;

	/// <summary>
	/// The area of the lines (below the caption).
	/// </summary>
	protected Rectangle textRect1;

	public ControlBalloonTextDetail()
	{
		DoubleBuffered = true;
		ResizeRedraw = true;
		realFontHeight = Font.Height;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			captionFont?.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// The bold first line.
	/// </summary>
	[DefaultValue("")]
	public string Caption
	{
		get => caption;
		set
		{
			caption = value ?? string.Empty;
			PerformLayout();
			Invalidate();
		}
	}

	/// <summary>
	/// Whether the caption column takes at most a third of the width.
	/// </summary>
	[DefaultValue(true)]
	public bool LimitLeftColumnWidth { get; set; } = true;

	/// <summary>
	/// Shows these lines.
	/// </summary>
	public void SetText(IEnumerable<TextRecord> textRecords)
	{
		records.Clear();
		foreach (TextRecord record in textRecords ?? Enumerable.Empty<TextRecord>())
			records.Add(new TextRecordCache(record, record.MaxLines ?? DefaultMaxLines));
		PerformLayout();
		Invalidate();
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		PerformLayout();
		Invalidate();
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		captionFont?.Dispose();
		captionFont = null;
		realFontHeight = Font.Height;
		PerformLayout();
	}

	private Font CaptionFont => captionFont ??= new Font(Font, FontStyle.Bold);

	/// <summary>
	/// The flags the text of a line is drawn with.
	/// </summary>
	protected virtual TextFormatFlags GetTextFormatFlags(TextRecordCache records)
	{
		return TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding;
	}

	/// <summary>
	/// The text of the line broken into the lines that fit the width (at most MaxLines; the last
	/// one is cut with an ellipsis).
	/// </summary>
	protected virtual string CacheText(TextRecordCache record, int width, Font font)
	{
		var lines = new List<string>();
		foreach (string paragraph in record.Text.Replace("\r\n", "\n").Split('\n'))
		{
			foreach (string line in WrapLine(paragraph, width, font, record.Record.Delimiter))
			{
				lines.Add(line);
				if (lines.Count >= record.MaxLines)
					break;
			}
			if (lines.Count >= record.MaxLines)
				break;
		}
		return string.Join("\n", lines);
	}

	/// <summary>
	/// The number of lines the text line takes in the text column (at most maxLines).
	/// </summary>
	protected int getLinesCount(TextRecordCache records, string line, int maxLines)
	{
		int width = Math.Max(1, records.TextBounds.Width);
		int count = WrapLine(line ?? string.Empty, width, Font, records.Record.Delimiter).Count();
		return Math.Max(1, Math.Min(maxLines, count));
	}

	private static IEnumerable<string> WrapLine(string text, int width, Font font, char? delimiter = null)
	{
		if (text.Length == 0)
		{
			yield return string.Empty;
			yield break;
		}
		var current = new StringBuilder();
		// A path is broken after its delimiters (the delimiter stays at the end of the line).
		string separator = delimiter.HasValue ? string.Empty : " ";
		IEnumerable<string> words = delimiter.HasValue
			? System.Text.RegularExpressions.Regex.Split(text, "(?<=" + System.Text.RegularExpressions.Regex.Escape(delimiter.Value.ToString()) + ")")
			: text.Split(' ');
		foreach (string word in words)
		{
			string candidate = current.Length == 0 ? word : current + separator + word;
			if (current.Length > 0 && TextRenderer.MeasureText(candidate, font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width > width)
			{
				yield return current.ToString();
				current.Clear().Append(word);
			}
			else
			{
				current.Clear().Append(candidate);
			}
		}
		if (current.Length > 0)
			yield return current.ToString();
	}

	/// <summary>
	/// Draws a line: the caption in the first rectangle, the text in the second one.
	/// </summary>
	protected virtual void DrawLine(PaintEventArgs e, TextRecordCache records, Rectangle textDrawRect1, Rectangle textDrawRect2)
	{
		Color keyColor = Color.FromArgb(160, ForeColor);
		TextRenderer.DrawText(e.Graphics, records.Key, Font, textDrawRect1, keyColor, TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
		Color textColor = records.Record is LinkRecord ? SystemColors.HotTrack : ForeColor;
		TextRenderer.DrawText(e.Graphics, records.CachedText, Font, textDrawRect2, textColor, GetTextFormatFlags(records));
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);
		Rectangle area = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
		int y = area.Top;
		if (caption.Length > 0)
		{
			int height = TextRenderer.MeasureText(caption, CaptionFont, new Size(area.Width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix).Height;
			captionRect = new Rectangle(area.Left, y, area.Width, height);
			y += height + realFontHeight / 2;
		}
		else
		{
			captionRect = Rectangle.Empty;
		}
		textRect1 = new Rectangle(area.Left, y, area.Width, Math.Max(0, area.Bottom - y));

		int keyWidth = records.Count == 0 ? 0 : records.Max(r => TextRenderer.MeasureText(r.Key, Font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width);
		if (LimitLeftColumnWidth)
			keyWidth = Math.Min(keyWidth, area.Width / 3);
		int textLeft = area.Left + keyWidth + (keyWidth > 0 ? ColumnSpacing : 0);
		int textWidth = Math.Max(1, area.Right - textLeft);
		foreach (TextRecordCache record in records)
		{
			record.TextBounds = new Rectangle(textLeft, y, textWidth, realFontHeight);
			record.CachedText = CacheText(record, textWidth, Font);
			record.LineCount = Math.Max(1, record.CachedText.Split('\n').Length);
			int height = record.LineCount * realFontHeight;
			record.KeyBounds = new Rectangle(area.Left, y, keyWidth, realFontHeight);
			record.TextBounds = new Rectangle(textLeft, y, textWidth, height);
			y += height + 2;
		}
		textRect1.Height = Math.Max(0, y - textRect1.Top);
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		int width = proposedSize.Width > 0 && proposedSize.Width < int.MaxValue ? proposedSize.Width : Math.Max(Width, 300);
		if (width != Width)
		{
			Size old = Size;
			Width = width;
			PerformLayout();
			Size = old;
		}
		int height = Padding.Vertical;
		if (caption.Length > 0)
			height += TextRenderer.MeasureText(caption, CaptionFont, new Size(width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix).Height + realFontHeight / 2;
		if (records.Count > 0)
			height += records.Sum(r => r.LineCount * realFontHeight + 2);
		else if (Text.Length > 0)
			height += TextRenderer.MeasureText(Text, Font, new Size(width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix).Height;
		return new Size(width, height);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		if (caption.Length > 0)
			TextRenderer.DrawText(e.Graphics, caption, CaptionFont, captionRect, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
		if (records.Count > 0)
		{
			foreach (TextRecordCache record in records)
				DrawLine(e, record, record.KeyBounds, record.TextBounds);
		}
		else if (Text.Length > 0)
		{
			TextRenderer.DrawText(e.Graphics, Text, Font, textRect1, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
		}
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		Cursor = records.Any(r => r.Record is LinkRecord && r.TextBounds.Contains(e.Location)) ? Cursors.Hand : Cursors.Default;
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		base.OnMouseClick(e);
		if (e.Button != MouseButtons.Left)
			return;
		TextRecordCache? clicked = records.FirstOrDefault(r => r.Record is LinkRecord && r.TextBounds.Contains(e.Location));
		if (clicked?.Record is LinkRecord link)
		{
			try
			{
				Process.Start(new ProcessStartInfo(link.Link.AbsoluteUri) { UseShellExecute = true });
			}
			catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
			{
				Trace.TraceError("Opening " + link.Link + " failed: " + ex.Message);
			}
		}
	}
}
