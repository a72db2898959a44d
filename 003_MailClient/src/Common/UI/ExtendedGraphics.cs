/*
 * Builds rounded-rectangle and bubble paths and draws or fills them with antialiasing, restoring
 * the caller's smoothing mode afterwards. GetRoundedRect is the core that every shape method goes
 * through. It traces the corners clockwise from the top-left. A rounded corner becomes an arc, and
 * a square corner becomes a zero-length line at the corner point. The string helpers copy a
 * StringFormat and force one-line ellipsis trimming.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MailClient.Common.UI;

/// <summary>
/// Rounded rectangles, event bubbles and trimmed strings for GDI+ drawing.
/// </summary>
public static class ExtendedGraphics
{
	/// <summary>
	/// A rectangle path with all corners rounded.
	/// </summary>
	public static GraphicsPath GetRoundedRect(RectangleF rect, float radius)
	{
		// Passes true for all four corners.
		return GetRoundedRect(rect, radius, true, true, true, true);
	}

	/// <summary>
	/// A rectangle path with the chosen corners rounded (left side top and bottom, then right side
	/// top and bottom).
	/// </summary>
	public static GraphicsPath GetRoundedRect(RectangleF rect, float radius, bool topLeft, bool bottomLeft, bool topRight, bool bottomRight)
	{
		var path = new GraphicsPath();
		// The diameter is capped by the shorter side: a 40 × 10 rectangle with radius 8 gets
		// min(16, 10) = 10, so each short side becomes a full half circle.
		float diameter = Math.Min(radius * 2, Math.Min(rect.Width, rect.Height));
		// A zero or negative radius, or an empty rectangle, gives a plain rectangle.
		if (diameter <= 0)
		{
			path.AddRectangle(rect);
			return path;
		}

		if (topLeft)
		{
			// GraphicsPath joins each corner segment to the previous one with a straight line, and
			// those lines form the straight edges.
			path.AddArc(rect.Left, rect.Top, diameter, diameter, 180, 90);
		}
		else
		{
			// The zero-length line puts the exact corner point into the figure, so the edges meet
			// at a sharp corner.
			path.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);
		}

		if (topRight)
		{
			path.AddArc(rect.Right - diameter, rect.Top, diameter, diameter, 270, 90);
		}
		else
		{
			path.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);
		}

		if (bottomRight)
		{
			path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
		}
		else
		{
			path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
		}

		if (bottomLeft)
		{
			path.AddArc(rect.Left, rect.Bottom - diameter, diameter, diameter, 90, 90);
		}
		else
		{
			path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);
		}

		// Adds the closing left edge from the bottom-left corner back to the start.
		path.CloseFigure();
		return path;
	}

	public static void DrawRoundRectangle(this Graphics graphics, Pen pen, RectangleF rect, float radius)
	{
		DrawRoundRectangle(graphics, pen, rect.X, rect.Y, rect.Width, rect.Height, radius, true, true, true, true);
	}

	public static void DrawRoundRectangle(this Graphics graphics, Pen pen, float x, float y, float width, float height, float radius)
	{
		DrawRoundRectangle(graphics, pen, x, y, width, height, radius, true, true, true, true);
	}

	/// <summary>
	/// Rounds the top corners, the bottom corners, or both.
	/// </summary>
	public static void DrawRoundRectangle(this Graphics graphics, Pen pen, float x, float y, float width, float height, float radius, bool roundTop, bool roundBottom)
	{
		// roundTop fills both top-corner arguments and roundBottom both bottom ones, matching the
		// corner order of the overload below.
		DrawRoundRectangle(graphics, pen, x, y, width, height, radius, roundTop, roundBottom, roundTop, roundBottom);
	}

	public static void DrawRoundRectangle(this Graphics graphics, Pen pen, float x, float y, float width, float height, float radius, bool topLeft, bool bottomLeft, bool topRight, bool bottomRight)
	{
		using (GraphicsPath path = GetRoundedRect(new RectangleF(x, y, width, height), radius, topLeft, bottomLeft, topRight, bottomRight))
		{
			// The previous smoothing mode is restored so the caller's Graphics is left as it was.
			SmoothingMode old = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.DrawPath(pen, path);
			graphics.SmoothingMode = old;
		}
	}

	public static void FillRoundRectangle(this Graphics graphics, Brush brush, RectangleF rect, float radius)
	{
		FillRoundRectangle(graphics, brush, rect.X, rect.Y, rect.Width, rect.Height, radius, true, true, true, true);
	}

	public static void FillRoundRectangle(this Graphics graphics, Brush brush, float x, float y, float width, float height, float radius)
	{
		FillRoundRectangle(graphics, brush, x, y, width, height, radius, true, true, true, true);
	}

	public static void FillRoundRectangle(this Graphics graphics, Brush brush, float x, float y, float width, float height, float radius, bool roundTop, bool roundBottom)
	{
		FillRoundRectangle(graphics, brush, x, y, width, height, radius, roundTop, roundBottom, roundTop, roundBottom);
	}

	public static void FillRoundRectangle(this Graphics graphics, Brush brush, float x, float y, float width, float height, float radius, bool topLeft, bool bottomLeft, bool topRight, bool bottomRight)
	{
		using (GraphicsPath path = GetRoundedRect(new RectangleF(x, y, width, height), radius, topLeft, bottomLeft, topRight, bottomRight))
		{
			SmoothingMode old = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.FillPath(brush, path);
			graphics.SmoothingMode = old;
		}
	}

	/// <summary>
	/// Outlines an event bubble: a rounded box as tall as the event's real height with a stripe of
	/// the given width along its left side down the whole rectangle.
	/// </summary>
	public static void DrawBubble(this Graphics graphics, Pen pen, float x, float y, float width, float height, float radius, float stripeWidth, float boxHeight)
	{
		using (GraphicsPath path = GetBubble(x, y, width, height, radius, stripeWidth, boxHeight))
		{
			SmoothingMode old = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.DrawPath(pen, path);
			graphics.SmoothingMode = old;
		}
	}

	public static void FillBubble(this Graphics graphics, Brush brush, float x, float y, float width, float height, float radius, float stripeWidth, float boxHeight)
	{
		using (GraphicsPath path = GetBubble(x, y, width, height, radius, stripeWidth, boxHeight))
		{
			SmoothingMode old = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.FillPath(brush, path);
			graphics.SmoothingMode = old;
		}
	}

	/// <summary>
	/// Draws the string on one line, cut with an ellipsis where it does not fit the rectangle.
	/// </summary>
	public static void DrawStringTrimmed(Graphics graphics, string text, Font font, Brush brush, RectangleF layout, StringFormat format)
	{
		// Works on a copy, GenericDefault when no format is given, so the caller's format keeps
		// its own trimming and flags.
		using (var trimmed = new StringFormat(format ?? StringFormat.GenericDefault))
		{
			trimmed.Trimming = StringTrimming.EllipsisCharacter;
			trimmed.FormatFlags |= StringFormatFlags.NoWrap;
			graphics.DrawString(text, font, brush, layout, trimmed);
		}
	}

	public static void DrawStringTrimmed(Graphics graphics, string text, Font font, Brush brush, PointF point)
	{
		using (var format = new StringFormat(StringFormat.GenericDefault) { Trimming = StringTrimming.EllipsisCharacter })
		{
			format.FormatFlags |= StringFormatFlags.NoWrap;
			graphics.DrawString(text, font, brush, point, format);
		}
	}

	/// <summary>
	/// The size of the string on one line, cut to the proposed size.
	/// </summary>
	public static SizeF MeasureStringTrimmed(Graphics graphics, string text, Font font, SizeF proposedSize)
	{
		using (var format = new StringFormat(StringFormat.GenericDefault) { Trimming = StringTrimming.EllipsisCharacter })
		{
			format.FormatFlags |= StringFormatFlags.NoWrap;
			// The measured size is bounded by proposedSize, as the trimmed text would be drawn.
			return graphics.MeasureString(text, font, proposedSize, format);
		}
	}

	private static GraphicsPath GetBubble(float x, float y, float width, float height, float radius, float stripeWidth, float boxHeight)
	{
		var path = new GraphicsPath();
		// The box is min(height, boxHeight) tall, at least 1 pixel: a 60 pixel event with
		// boxHeight 20 gets a 20 pixel box.
		path.AddPath(GetRoundedRect(new RectangleF(x, y, width, Math.Max(1f, Math.Min(height, boxHeight))), radius), false);
		if (boxHeight < height && stripeWidth > 0)
		{
			// The stripe runs the full height, its width capped at the box width and its radius at
			// half its width: stripeWidth 4 with radius 6 gives radius 2.
			path.AddPath(GetRoundedRect(new RectangleF(x, y, Math.Min(stripeWidth, width), height), Math.Min(radius, stripeWidth / 2)), false);
		}
		// Both figures run the same direction, so Winding fills their overlap solid where
		// Alternate would leave it empty.
		path.FillMode = FillMode.Winding;
		return path;
	}

	/// <summary>Draws text as the controls draw it (GDI text rendering), within the bounds.</summary>
	public static void DrawText(this Graphics graphics, string text, Font font, Rectangle bounds, Color color, System.Windows.Forms.TextFormatFlags flags)
	{
		// Goes through TextRenderer (GDI), so text matches the controls rather than
		// Graphics.DrawString.
		System.Windows.Forms.TextRenderer.DrawText(graphics, text, font, bounds, color, flags);
	}
}
