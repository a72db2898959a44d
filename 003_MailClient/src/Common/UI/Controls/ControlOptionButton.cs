/*
 * Paints a RadioButton entirely by itself as a card, while the base class still keeps Checked.
 * Hover and press are tracked in a ButtonState flag field set by the mouse handlers. The card's
 * height comes from GetPreferredSize: a bold title line plus the description lines, either
 * measured by DescriptionLines at the TextArea width or raised to ForcedDescriptionLines. Changing
 * Description or ForcedDescriptionLines resizes the card when AutoSize is on, then asks the parent
 * to lay out again.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.UI.Forms;
using ButtonState = MailClient.Common.UI.Controls.ControlToolStrip.ButtonState;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// A large option card: image, title and a description of several lines. Option buttons of one
/// container are exclusive like radio buttons.
/// </summary>
public class ControlOptionButton : RadioButton
{
	private string description;
	private ImageList.ImageList imageList;
	private int forcedDescriptionLines;
	private ButtonState state;

	public ControlOptionButton()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.StandardDoubleClick, true);
		Appearance = Appearance.Button;
		Padding = new Padding(8);
	}

	/// <summary>
	/// The text under the title.
	/// </summary>
	[DefaultValue(null)]
	public string Description
	{
		get => description;
		set { description = value; Invalidate(); PreferredSizeChanged(); }
	}

	[DefaultValue(null)]
	public ImageList.ImageList ImageList
	{
		get => imageList;
		set { imageList = value; Invalidate(); }
	}

	/// <summary>
	/// The number of lines the description takes at the current width.
	/// </summary>
	[Browsable(false)]
	public int DescriptionLines
	{
		get
		{
			if (string.IsNullOrEmpty(description))
				return 0;
			// Keeps the measuring width positive before the control has been given a size.
			int width = Math.Max(1, TextArea.Width);
			Size size = TextRenderer.MeasureText(description, Font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak);
			// Rounds the measured height up to whole lines: 40 pixels with a 15-pixel font gives
			// (40 + 14) / 15 = 3. Any non-empty text counts as at least 1 line.
			return Math.Max(1, (size.Height + Font.Height - 1) / Font.Height);
		}
	}

	/// <summary>
	/// Reserves room for this many description lines (so the cards of a row get one height);
	/// 0 sizes the card to its own description.
	/// </summary>
	[DefaultValue(0)]
	public int ForcedDescriptionLines
	{
		get => forcedDescriptionLines;
		set { forcedDescriptionLines = value; PreferredSizeChanged(); }
	}

	/// <summary>
	/// The mouse state (hovered, pressed) of the card.
	/// </summary>
	[Browsable(false)]
	public ButtonState State => state;

	/// <summary>
	/// Asks for the tint of the image while the card is drawn (the wizard greys idle cards).
	/// </summary>
	public event EventHandler<NeedInvertedImageTintEventArgs> NeedInvertedImageTint;

	/// <summary>
	/// The image is a square two font heights wide; with no image list it is empty and takes no
	/// room.
	/// </summary>
	private Size ImageSize => imageList == null ? Size.Empty : new Size(Font.Height * 2, Font.Height * 2);

	private Rectangle TextArea
	{
		get
		{
			// With an image, the text starts after the left padding, the image and one more
			// left-padding gap.
			int imageWidth = ImageSize.Width > 0 ? ImageSize.Width + Padding.Left : 0;
			// Both sizes are clamped at 0, so a card smaller than its padding gets an empty text
			// area rather than a negative one.
			return new Rectangle(Padding.Left + imageWidth, Padding.Top, Math.Max(0, Width - Padding.Horizontal - imageWidth), Math.Max(0, Height - Padding.Vertical));
		}
	}

	private void PreferredSizeChanged()
	{
		// Passes the current width, so only the height follows the description.
		if (AutoSize)
			Size = GetPreferredSize(new Size(Width, 0));
		// Lets a flowing parent move the following cards after the height changes.
		Parent?.PerformLayout();
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		int lines = Math.Max(forcedDescriptionLines, DescriptionLines);
		using (Font titleFont = new Font(Font, FontStyle.Bold))
		{
			// A 16-pixel bold title, 3 lines of a 15-pixel font and 8 pixels of padding above and
			// below give 16 + 45 + 16 = 77.
			int height = titleFont.Height + lines * Font.Height + Padding.Vertical;
			// A short description never makes the card shorter than the image plus padding.
			height = Math.Max(height, ImageSize.Height + Padding.Vertical);
			// Without a proposed width, the card fits the title and image but never becomes
			// narrower than it is now.
			int width = proposedSize.Width > 0 ? proposedSize.Width : Math.Max(Width, TextRenderer.MeasureText(Text, titleFont).Width + Padding.Horizontal + ImageSize.Width);
			return new Size(width, height);
		}
	}

	protected override void OnMouseEnter(EventArgs eventargs) { base.OnMouseEnter(eventargs); state |= ButtonState.Hovered; Invalidate(); }

	/// <summary>
	/// Leaving also clears Pressed, so dragging off the card does not leave it drawn pressed.
	/// </summary>
	protected override void OnMouseLeave(EventArgs eventargs) { base.OnMouseLeave(eventargs); state &= ~(ButtonState.Hovered | ButtonState.Pressed); Invalidate(); }

	protected override void OnMouseDown(MouseEventArgs mevent) { base.OnMouseDown(mevent); if (mevent.Button == MouseButtons.Left) { state |= ButtonState.Pressed; Invalidate(); } }

	protected override void OnMouseUp(MouseEventArgs mevent) { base.OnMouseUp(mevent); state &= ~ButtonState.Pressed; Invalidate(); }

	protected override void OnCheckedChanged(EventArgs e)
	{
		base.OnCheckedChanged(e);
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs pevent)
	{
		Graphics g = pevent.Graphics;
		// Checked takes precedence over hover; an idle card takes its parent's background.
		Color back = Checked ? ControlPaint.LightLight(SystemColors.Highlight) : (state & ButtonState.Hovered) != 0 ? SystemColors.ControlLight : (Parent?.BackColor ?? BackColor);
		using (SolidBrush brush = new SolidBrush(back))
			g.FillRectangle(brush, ClientRectangle);
		using (Pen pen = new Pen(Checked ? SystemColors.Highlight : SystemColors.ControlDark, Checked ? 2 : 1))
			g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);

		if (imageList != null)
		{
			Size imageSize = ImageSize;
			Image image = ImageListImages.GetImage(imageList, imageSize);
			NeedInvertedImageTint?.Invoke(this, new NeedInvertedImageTintEventArgs());
			ImageListImages.Draw(g, image, new Rectangle(Padding.Left, Padding.Top, imageSize.Width, imageSize.Height), false, null, !Enabled);
		}

		Rectangle area = TextArea;
		Color fore = Enabled ? ForeColor : SystemColors.GrayText;
		using (Font titleFont = new Font(Font, FontStyle.Bold))
		{
			TextRenderer.DrawText(g, Text, titleFont, new Rectangle(area.X, area.Y, area.Width, titleFont.Height), fore, TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			if (!string.IsNullOrEmpty(description))
			{
				Rectangle descriptionArea = new Rectangle(area.X, area.Y + titleFont.Height, area.Width, Math.Max(0, area.Height - titleFont.Height));
				// The description is grey whether the card is enabled or not; only the title
				// changes color with Enabled.
				TextRenderer.DrawText(g, description, Font, descriptionArea, Enabled ? SystemColors.GrayText : fore, TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
			}
		}
		// The 3-pixel inset keeps the focus rectangle inside the 2-pixel border of a checked card.
		if (Focused && ShowFocusCues)
			ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(ClientRectangle, -3, -3));
	}
}
