using System.Drawing;

namespace MailClient.UI.Controls.DetailControls;

/// <summary>
/// A line of a text balloon as laid out: its caption and text, the text broken into the lines
/// that fit the width (at most MaxLines), and where it is drawn.
/// </summary>
public class TextRecordCache
{
	public TextRecordCache(ControlBalloonTextDetail.TextRecord record, int maxLines)
	{
		Record = record;
		MaxLines = maxLines;
		CachedText = record.Text;
	}

	public ControlBalloonTextDetail.TextRecord Record { get; }

	/// <summary>
	/// The caption of the line.
	/// </summary>
	public string Key => Record.Key;

	/// <summary>
	/// The text of the line.
	/// </summary>
	public string Text => Record.Text;

	/// <summary>
	/// The text as laid out for the width of the text column (lines separated by "\n").
	/// </summary>
	public string CachedText { get; set; }

	/// <summary>
	/// The most lines the text takes.
	/// </summary>
	public int MaxLines { get; }

	/// <summary>
	/// The number of lines of the laid out text.
	/// </summary>
	public int LineCount { get; set; } = 1;

	/// <summary>
	/// Where the caption is drawn.
	/// </summary>
	public Rectangle KeyBounds { get; set; }

	/// <summary>
	/// Where the text is drawn.
	/// </summary>
	public Rectangle TextBounds { get; set; }
}
