using System.Drawing;
using System.Drawing.Drawing2D;
using MailClient.Avatar;

namespace MailClient.Contact;

/// <summary>A contact's picture to show, scaled or cut round as needed. <see cref="Default"/> stands for a contact without one.</summary>
public class UIAvatar : IDisposable
{
	private readonly bool shared;

	public UIAvatar(Image image)
		: this(image, false)
	{
	}

	private UIAvatar(Image image, bool shared)
	{
		Image = image;
		this.shared = shared;
	}

	/// <summary>The picture for contacts without one: a grey silhouette. Never disposed.</summary>
	public static UIAvatar Default { get; } = new(DrawDefaultImage(), true) { Key = "default" };

	public Image Image { get; }

	/// <summary>
	/// What identifies the picture (e.g. the address it was found for); avatars of the same key
	/// show the same picture.
	/// </summary>
	public string Key { get; set; } = Guid.NewGuid().ToString("N");

	/// <summary>The avatar found for <paramref name="email"/>, as the update carries it.</summary>
	public static UIAvatar FromDownloadedAvatar(string email, AvatarUpdatedEventArgs e)
	{
		using var stream = e.AvatarImage;
		using var image = Image.FromStream(stream);
		return new UIAvatar(new Bitmap(image));
	}

	/// <summary>A new image of the picture scaled to fill <paramref name="size"/>, keeping its proportions (cropped at the centre).</summary>
	public Image GetImage(Size size)
	{
		var result = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
		using var g = Graphics.FromImage(result);
		g.InterpolationMode = InterpolationMode.HighQualityBicubic;
		g.PixelOffsetMode = PixelOffsetMode.HighQuality;
		g.DrawImage(Image, FillRectangle(Image.Size, result.Size));
		return result;
	}

	/// <summary>A new image of the picture scaled to <paramref name="size"/> and cut to a circle.</summary>
	public Image GetRoundImage(Size size)
	{
		var result = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
		using var g = Graphics.FromImage(result);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.InterpolationMode = InterpolationMode.HighQualityBicubic;
		using var path = new GraphicsPath();
		path.AddEllipse(0, 0, result.Width - 1, result.Height - 1);
		using var brush = new TextureBrush(Image, WrapMode.Clamp);
		var target = FillRectangle(Image.Size, result.Size);
		brush.TranslateTransform(target.X, target.Y);
		brush.ScaleTransform((float)target.Width / Image.Width, (float)target.Height / Image.Height);
		g.FillPath(brush, path);
		return result;
	}

	private static Rectangle FillRectangle(Size source, Size target)
	{
		float scale = Math.Max((float)target.Width / Math.Max(1, source.Width), (float)target.Height / Math.Max(1, source.Height));
		int width = (int)Math.Ceiling(source.Width * scale);
		int height = (int)Math.Ceiling(source.Height * scale);
		return new Rectangle((target.Width - width) / 2, (target.Height - height) / 2, width, height);
	}

	private static Image DrawDefaultImage()
	{
		var image = new Bitmap(96, 96);
		using var g = Graphics.FromImage(image);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.Clear(Color.FromArgb(0xDD, 0xDD, 0xDD));
		using var brush = new SolidBrush(Color.FromArgb(0x99, 0x99, 0x99));
		g.FillEllipse(brush, 30, 14, 36, 36);
		g.FillEllipse(brush, 14, 56, 68, 60);
		return image;
	}

	public void Dispose()
	{
		if (!shared)
			Image.Dispose();
	}
}
