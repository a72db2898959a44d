using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.Controls.Automation;

namespace MailClient.UI.Controls;

/// <summary>
/// Cards that show an image with a text below it (themes, avatars, import sources).
/// </summary>
public class ControlItemCardsWithImage : ControlItemCards<ControlItemCardsWithImage.ImageWithTag>
{
	/// <summary>
	/// A card of the view: the image, its text and the value it stands for.
	/// </summary>
	public class ImageWithTag
	{
		public ImageWithTag(Image? image, string text, object? tag)
		{
			Image = image;
			Text = text;
			Tag = tag;
		}

		public Image? Image { get; }

		public string Text { get; }

		public object? Tag { get; }

		public override string ToString() => Text;
	}

	private Size imageSize = new Size(64, 64);
	private bool drawItemText = true;

	public override Size CardSize
	{
		get => base.CardSize;
		set => base.CardSize = value;
	}

	/// <summary>
	/// The size the image is drawn at (before scaling).
	/// </summary>
	public virtual Size ImageSize
	{
		get => imageSize;
		set
		{
			imageSize = value;
			Invalidate();
		}
	}

	/// <summary>
	/// True when the text is drawn below the image.
	/// </summary>
	[DefaultValue(true)]
	public virtual bool DrawItemText
	{
		get => drawItemText;
		set
		{
			drawItemText = value;
			Invalidate();
		}
	}

	protected override void DrawCard(Graphics graphics, ImageWithTag item, Rectangle bounds, bool selected)
	{
		Size size = ScaleSize(ImageSize);
		int textHeight = drawItemText && !string.IsNullOrEmpty(item.Text) ? Font.Height + 4 : 0;
		int top = bounds.Top + Math.Max(0, (bounds.Height - size.Height - textHeight) / 2);
		if (item.Image != null)
			graphics.DrawImage(item.Image, new Rectangle(bounds.Left + (bounds.Width - size.Width) / 2, top, size.Width, size.Height));
		if (textHeight > 0)
		{
			var textBounds = new Rectangle(bounds.Left + 2, top + size.Height + 2, bounds.Width - 4, textHeight);
			TextRenderer.DrawText(graphics, item.Text, Font, textBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}
	}
}
