using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A button painted from a skin bitmap: the bitmap is stretched to the button's size with its
/// corners (BackgroundImageCornerPixels wide) kept, and drawn lighter while the mouse is over it
/// and darker while it is pressed, as Type allows.
/// </summary>
public class controlButton : Button
{
	/// <summary>
	/// How the button reacts to the mouse.
	/// </summary>
	public enum ButtonType
	{
		/// <summary>Shows the pressed state only.</summary>
		Push,
		/// <summary>Shows the hover state only.</summary>
		HighlightOnly,
		/// <summary>Shows both the hover and the pressed state.</summary>
		PushAndHighlight,
	}

	private Bitmap? bitmapSource;
	private Bitmap? disabledBitmapSource;
	private int cornerPixels;
	private bool hovered;
	private bool pressed;

	public controlButton()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
		FlatStyle = FlatStyle.Flat;
		FlatAppearance.BorderSize = 0;
	}

	[DefaultValue(ButtonType.PushAndHighlight)]
	public ButtonType Type { get; set; } = ButtonType.PushAndHighlight;

	/// <summary>
	/// The skin bitmap of the button.
	/// </summary>
	[DefaultValue(null)]
	public Bitmap? BitmapSource
	{
		get => bitmapSource;
		set
		{
			bitmapSource = value;
			Invalidate();
		}
	}

	/// <summary>
	/// The skin bitmap of the disabled button (null: the normal one, greyed).
	/// </summary>
	[DefaultValue(null)]
	public Bitmap? DisabledBitmapSource
	{
		get => disabledBitmapSource;
		set
		{
			disabledBitmapSource = value;
			Invalidate();
		}
	}

	/// <summary>
	/// The size of the skin's corners that are not stretched.
	/// </summary>
	[DefaultValue(0)]
	public int BackgroundImageCornerPixels
	{
		get => cornerPixels;
		set
		{
			cornerPixels = Math.Max(0, value);
			Invalidate();
		}
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		hovered = true;
		Invalidate();
		base.OnMouseEnter(e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		hovered = false;
		pressed = false;
		Invalidate();
		base.OnMouseLeave(e);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			pressed = true;
			Invalidate();
		}
		base.OnMouseDown(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		pressed = false;
		Invalidate();
		base.OnMouseUp(e);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		Bitmap? skin = Enabled ? bitmapSource : disabledBitmapSource ?? bitmapSource;
		if (skin == null)
		{
			base.OnPaint(e);
			return;
		}

		if (Parent != null && BackColor == Color.Transparent)
			ButtonRenderer.DrawParentBackground(e.Graphics, ClientRectangle, this);
		DrawSkin(e.Graphics, skin, ClientRectangle, cornerPixels);

		Color overlay = Color.Empty;
		if (Enabled && pressed && Type != ButtonType.HighlightOnly)
			overlay = Color.FromArgb(48, Color.Black);
		else if (Enabled && hovered && Type != ButtonType.Push)
			overlay = Color.FromArgb(40, Color.White);
		if (!overlay.IsEmpty)
		{
			using (var brush = new SolidBrush(overlay))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}

		Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
		TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, textColor,
			TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
	}

	/// <summary>
	/// Draws the bitmap stretched to the bounds, its corners kept at their size (nine parts).
	/// </summary>
	private static void DrawSkin(Graphics g, Bitmap skin, Rectangle bounds, int corner)
	{
		int c = Math.Min(corner, Math.Min(Math.Min(skin.Width, skin.Height) / 2, Math.Min(bounds.Width, bounds.Height) / 2));
		if (c <= 0)
		{
			g.DrawImage(skin, bounds);
			return;
		}
		int sw = skin.Width, sh = skin.Height;
		int[] sx = { 0, c, sw - c, sw };
		int[] sy = { 0, c, sh - c, sh };
		int[] dx = { bounds.Left, bounds.Left + c, bounds.Right - c, bounds.Right };
		int[] dy = { bounds.Top, bounds.Top + c, bounds.Bottom - c, bounds.Bottom };
		for (int row = 0; row < 3; row++)
		{
			for (int col = 0; col < 3; col++)
			{
				var source = Rectangle.FromLTRB(sx[col], sy[row], sx[col + 1], sy[row + 1]);
				var target = Rectangle.FromLTRB(dx[col], dy[row], dx[col + 1], dy[row + 1]);
				if (source.Width > 0 && source.Height > 0 && target.Width > 0 && target.Height > 0)
					g.DrawImage(skin, target, source, GraphicsUnit.Pixel);
			}
		}
	}
}
