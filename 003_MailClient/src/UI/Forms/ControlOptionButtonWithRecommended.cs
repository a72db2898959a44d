/*
 * Draws an optional pill-shaped badge in the top right corner of an option card, after the base
 * card has painted. Setting either property repaints the control. OnPaint reads the backing fields
 * to decide whether to draw the badge and what it says, and sizes it from the text as measured in
 * a bold font based on the control's own font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Forms;

/// <summary>
/// An option card of the first-run wizard that can carry a small "Recommended" badge in its
/// top right corner, marking the choice most users should take.
/// </summary>
public class ControlOptionButtonWithRecommended : ControlOptionButton
{
	private bool recommended;
	private string recommendedText = "Recommended";

	/// <summary>Whether the badge is shown.</summary>
	[DefaultValue(false)]
	public bool Recommended
	{
		get => recommended;
		set
		{
			recommended = value;
			Invalidate();
		}
	}

	/// <summary>The text of the badge.</summary>
	[DefaultValue("Recommended")]
	public string RecommendedText
	{
		get => recommendedText;
		set
		{
			// Null is stored as empty text, and OnPaint draws nothing for empty text, just as when
			// the badge is turned off.
			recommendedText = value ?? string.Empty;
			Invalidate();
		}
	}

	protected override void OnPaint(PaintEventArgs pevent)
	{
		base.OnPaint(pevent);
		if (!recommended || string.IsNullOrEmpty(recommendedText))
			return;

		Graphics g = pevent.Graphics;
		// The badge font is 80% of the control's font size, but never below 6 points. For example,
		// 9 pt gives 7.2 pt and 6 pt gives 6 pt. The font is disposed when painting ends.
		using var badgeFont = new Font(Font.FontFamily, Math.Max(6f, Font.Size * 0.8f), FontStyle.Bold);
		Size textSize = TextRenderer.MeasureText(g, recommendedText, badgeFont, Size.Empty, TextFormatFlags.NoPadding);
		int horizontalPadding = badgeFont.Height / 2;
		// The badge sits 6 px from the top and right edges. Its width is the text width plus half
		// the font height on each side, and its height is the text height plus 2 px.
		var badge = new Rectangle(Width - textSize.Width - 2 * horizontalPadding - 6, 6, textSize.Width + 2 * horizontalPadding, textSize.Height + 2);
		// A disabled card gets a gray badge, while the text is always drawn in HighlightText.
		Color badgeColor = Enabled ? SystemColors.Highlight : SystemColors.GrayText;

		// Antialiasing applies only to the rounded fill, and the previous mode is restored before
		// the text is drawn, so later painting is not affected.
		var oldMode = g.SmoothingMode;
		g.SmoothingMode = SmoothingMode.AntiAlias;
		using (var path = new GraphicsPath())
		{
			int radius = badge.Height / 2;
			// Two half circles, each with a radius of half the badge height, form the left and
			// right ends. CloseFigure joins them with straight top and bottom edges, which gives
			// the pill shape.
			path.AddArc(badge.X, badge.Y, 2 * radius, badge.Height, 90, 180);
			path.AddArc(badge.Right - 2 * radius, badge.Y, 2 * radius, badge.Height, 270, 180);
			path.CloseFigure();
			using var brush = new SolidBrush(badgeColor);
			g.FillPath(brush, path);
		}
		g.SmoothingMode = oldMode;
		TextRenderer.DrawText(g, recommendedText, badgeFont, badge, SystemColors.HighlightText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
	}
}
