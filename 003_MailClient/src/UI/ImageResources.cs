/*
 * Draws the small UI glyphs in code with System.Drawing rather than loading bitmaps. Each public
 * property fills its static field once through Drawn, which adds one entry per size in Sizes, each
 * with a callback that Render runs to produce the image. Render makes a transparent square bitmap,
 * turns on antialiasing and hands the glyph routine a rectangle inset by an eighth of the side.
 * Every glyph routine derives its geometry and pen width from that rectangle, so one routine
 * serves all sizes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Common.UI.ImageList;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI;

/// <summary>
/// Small glyphs of the UI (arrows, check boxes, the "more" dots, filter, close, tick, cross,
/// folder) as image lists in the usual sizes. The glyphs are drawn, so they are sharp at every
/// size; each list is made on first use and shared.
/// </summary>
public static class ImageResources
{
	/// <summary>
	/// Each ImageListSize value is cast to int and used as the bitmap's side in pixels, so a size
	/// added here gets every glyph.
	/// </summary>
	private static readonly ImageListSize[] Sizes =
	{
		ImageListSize.Small, ImageListSize.UIDefault, ImageListSize.MediumSmall, ImageListSize.Medium,
		ImageListSize.MediumLarge, ImageListSize.Large, ImageListSize.XtraLarge,
	};

	/// <summary>
	/// Dark gray for neutral glyphs; the colours below serve disabled chevrons and empty boxes,
	/// filled check boxes, the red cross, the tick and the folder.
	/// </summary>
	private static readonly Color GlyphColor = Color.FromArgb(64, 64, 64);
	private static readonly Color GrayColor = Color.FromArgb(160, 160, 160);
	private static readonly Color AccentColor = Color.FromArgb(0, 120, 215);
	private static readonly Color CrossColor = Color.FromArgb(220, 50, 47);
	private static readonly Color TickColor = Color.FromArgb(40, 160, 70);
	private static readonly Color FolderColor = Color.FromArgb(230, 180, 60);

	/// <summary>
	/// Null until the matching property is first read.
	/// </summary>
	private static ImageList arrowDown, arrowLeft, arrowLeftGray, arrowRight, arrowRightGray;
	private static ImageList checkChecked, checkUnchecked, checkUndetermined;
	private static ImageList close, cross, dots, filter, folder, tick;

	/// <summary>
	/// The chevron points right at angle 0; GDI+ rotates clockwise because y grows downward, so 90
	/// points it down and 180 left.
	/// </summary>
	public static ImageList ArrowDown => arrowDown ??= Drawn((g, r) => Chevron(g, r, GlyphColor, 90));

	public static ImageList ArrowLeft => arrowLeft ??= Drawn((g, r) => Chevron(g, r, GlyphColor, 180));

	public static ImageList ArrowLeftGray => arrowLeftGray ??= Drawn((g, r) => Chevron(g, r, GrayColor, 180));

	public static ImageList ArrowRight => arrowRight ??= Drawn((g, r) => Chevron(g, r, GlyphColor, 0));

	public static ImageList ArrowRightGray => arrowRightGray ??= Drawn((g, r) => Chevron(g, r, GrayColor, 0));

	/// <summary>A ticked check box.</summary>
	public static ImageList CheckChecked => checkChecked ??= Drawn((g, r) => CheckBox(g, r, CheckState.Checked));

	/// <summary>An empty check box.</summary>
	public static ImageList CheckUnchecked => checkUnchecked ??= Drawn((g, r) => CheckBox(g, r, CheckState.Unchecked));

	/// <summary>A check box for a selection that is partly checked.</summary>
	public static ImageList CheckUndetermined => checkUndetermined ??= Drawn((g, r) => CheckBox(g, r, CheckState.Indeterminate));

	/// <summary>A thin cross for closing or removing.</summary>
	public static ImageList Close => close ??= Drawn((g, r) => CrossGlyph(g, r, GlyphColor));

	/// <summary>A red cross (declined, failed).</summary>
	public static ImageList Cross => cross ??= Drawn((g, r) => CrossGlyph(g, r, CrossColor));

	/// <summary>Three dots: more commands.</summary>
	public static ImageList Dots => dots ??= Drawn(DotsGlyph);

	/// <summary>A funnel: filtering.</summary>
	public static ImageList Filter => filter ??= Drawn(FilterGlyph);

	public static ImageList Folder => folder ??= Drawn(FolderGlyph);

	/// <summary>A check mark (done, accepted).</summary>
	public static ImageList Tick => tick ??= Drawn(TickGlyph);

	/// <summary>
	/// Nested here, it shadows the Windows Forms CheckState inside this class, so the CheckBox
	/// calls resolve to these three values.
	/// </summary>
	private enum CheckState
	{
		Unchecked,
		Checked,
		Indeterminate,
	}

	/// <summary>A list whose images are drawn on demand in every size.</summary>
	private static ImageList Drawn(Action<Graphics, RectangleF> draw)
	{
		var list = new ImageList();
		foreach (var size in Sizes)
		{
			// The lambda captures this per-iteration local, so each entry renders at its own size.
			int pixels = (int)size;
			list.AddImage(() => Render(pixels, draw), size);
		}
		return list;
	}

	/// <summary>
	/// The Graphics is disposed here; the bitmap goes to the caller.
	/// </summary>
	private static Image Render(int pixels, Action<Graphics, RectangleF> draw)
	{
		var bitmap = new Bitmap(pixels, pixels);
		using (var g = Graphics.FromImage(bitmap))
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.Clear(Color.Transparent);
			// For pixels = 16 the margin is 2, so the glyph gets the 12×12 rectangle at (2,2).
			float margin = pixels / 8f;
			draw(g, new RectangleF(margin, margin, pixels - 2 * margin, pixels - 2 * margin));
		}
		return bitmap;
	}

	/// <summary>
	/// An eighth of the rectangle's width, at least one pixel: a 12-wide rectangle gives 1.5, an
	/// 8-wide one 1.
	/// </summary>
	private static float Stroke(RectangleF r) => Math.Max(1f, r.Width / 8f);

	/// <summary>A chevron pointing right, turned by the angle (degrees, clockwise).</summary>
	private static void Chevron(Graphics g, RectangleF r, Color color, float angle)
	{
		// Saving and restoring keeps the translate and rotate from affecting later drawing on the
		// same Graphics.
		var state = g.Save();
		// The origin moves to the rectangle's centre, so the points below are relative to it and
		// rotation turns the chevron in place.
		g.TranslateTransform(r.X + r.Width / 2, r.Y + r.Height / 2);
		g.RotateTransform(angle);
		// For a 12×12 rectangle the points are (-3,-4.8), (3,0) and (-3,4.8).
		float w = r.Width / 4, h = r.Height / 2.5f;
		using (var pen = new Pen(color, Stroke(r)) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
			g.DrawLines(pen, new[] { new PointF(-w, -h), new PointF(w, 0), new PointF(-w, h) });
		g.Restore(state);
	}

	private static void CheckBox(Graphics g, RectangleF r, CheckState state)
	{
		// Inflating by minus half the stroke keeps the whole outline inside r.
		float stroke = Stroke(r) * 0.75f;
		var box = RectangleF.Inflate(r, -stroke / 2, -stroke / 2);
		if (state == CheckState.Unchecked)
		{
			using var pen = new Pen(GrayColor, stroke);
			g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
			return;
		}

		// Checked and indeterminate share the filled box and white pen; only the mark's shape
		// differs.
		using (var brush = new SolidBrush(AccentColor))
			g.FillRectangle(brush, box);
		using var mark = new Pen(Color.White, Stroke(r)) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round };
		if (state == CheckState.Checked)
		{
			g.DrawLines(mark, new[]
			{
				new PointF(box.Left + box.Width * 0.22f, box.Top + box.Height * 0.52f),
				new PointF(box.Left + box.Width * 0.42f, box.Top + box.Height * 0.72f),
				new PointF(box.Left + box.Width * 0.78f, box.Top + box.Height * 0.30f),
			});
		}
		else
		{
			float y = box.Top + box.Height / 2;
			g.DrawLine(mark, box.Left + box.Width * 0.25f, y, box.Right - box.Width * 0.25f, y);
		}
	}

	private static void CrossGlyph(Graphics g, RectangleF r, Color color)
	{
		// A sixth is cut from each side: a 12-wide rectangle leaves an 8×8 square whose diagonals
		// form the cross.
		var inner = RectangleF.Inflate(r, -r.Width / 6, -r.Height / 6);
		using var pen = new Pen(color, Stroke(r)) { StartCap = LineCap.Round, EndCap = LineCap.Round };
		g.DrawLine(pen, inner.Left, inner.Top, inner.Right, inner.Bottom);
		g.DrawLine(pen, inner.Right, inner.Top, inner.Left, inner.Bottom);
	}

	private static void DotsGlyph(Graphics g, RectangleF r)
	{
		// The diameter is a fifth of the width, at least 2; the first dot touches the left edge
		// and the last the right: width 12 gives d = 2.4 and offsets 0, 4.8, 9.6.
		float d = Math.Max(2f, r.Width / 5);
		float y = r.Y + (r.Height - d) / 2;
		using var brush = new SolidBrush(GlyphColor);
		for (int i = 0; i < 3; i++)
			g.FillEllipse(brush, r.X + i * (r.Width - d) / 2, y, d, d);
	}

	private static void FilterGlyph(Graphics g, RectangleF r)
	{
		// One six-point outline: a top edge at 10% of the height, sides narrowing to a neck a
		// sixth wide at 55%, and a spout whose left side stops 15% above the bottom, slanting its
		// end.
		float neck = r.Width / 6;
		var funnel = new[]
		{
			new PointF(r.Left, r.Top + r.Height * 0.1f),
			new PointF(r.Right, r.Top + r.Height * 0.1f),
			new PointF(r.Left + r.Width / 2 + neck / 2, r.Top + r.Height * 0.55f),
			new PointF(r.Left + r.Width / 2 + neck / 2, r.Bottom),
			new PointF(r.Left + r.Width / 2 - neck / 2, r.Bottom - r.Height * 0.15f),
			new PointF(r.Left + r.Width / 2 - neck / 2, r.Top + r.Height * 0.55f),
		};
		using var pen = new Pen(GlyphColor, Stroke(r) * 0.8f) { LineJoin = LineJoin.Round };
		g.DrawPolygon(pen, funnel);
	}

	private static void TickGlyph(Graphics g, RectangleF r)
	{
		// 1.2 times the usual stroke, heavier than the other glyphs.
		using var pen = new Pen(TickColor, Stroke(r) * 1.2f) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round };
		g.DrawLines(pen, new[]
		{
			new PointF(r.Left + r.Width * 0.1f, r.Top + r.Height * 0.55f),
			new PointF(r.Left + r.Width * 0.4f, r.Top + r.Height * 0.85f),
			new PointF(r.Right - r.Width * 0.05f, r.Top + r.Height * 0.15f),
		});
	}

	private static void FolderGlyph(Graphics g, RectangleF r)
	{
		// The tab starts at 20% of the height; the body starts below it and takes 65%, so 0.2 +
		// 0.15 + 0.65 ends it at r's bottom.
		float tabWidth = r.Width * 0.4f, tabHeight = r.Height * 0.15f;
		var body = new RectangleF(r.Left, r.Top + r.Height * 0.2f + tabHeight, r.Width, r.Height * 0.65f);
		using var brush = new SolidBrush(FolderColor);
		using var edge = new Pen(ControlPaint.Dark(FolderColor), Math.Max(1f, Stroke(r) / 2));
		// One pixel taller than tabHeight, so the tab overlaps the body's top edge.
		var tab = new RectangleF(r.Left, r.Top + r.Height * 0.2f, tabWidth, tabHeight + 1);
		g.FillRectangle(brush, tab);
		g.FillRectangle(brush, body);
		// Only the body is outlined, in a darkened fill colour with half the usual stroke, at
		// least 1.
		g.DrawRectangle(edge, body.X, body.Y, body.Width, body.Height);
	}
}
