using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using MailClient.Avatar;
using MailClient.Contact;

namespace MailClient.UI;

/// <summary>
/// Finds the pictures of people: the contact's own picture, the one found on the internet for
/// the address, or a monogram of the name.
/// </summary>
public static class AvatarHelper
{
	/// <summary>
	/// The size (unscaled) of the pictures in the message header.
	/// </summary>
	public static readonly Size StandardAvatarSize = new Size(40, 40);

	private static readonly Color[] monogramColors =
	{
		Color.FromArgb(0x1A, 0x73, 0xE8), Color.FromArgb(0xD9, 0x30, 0x25), Color.FromArgb(0x18, 0x80, 0x38),
		Color.FromArgb(0xE3, 0x74, 0x00), Color.FromArgb(0x9C, 0x27, 0xB0), Color.FromArgb(0x00, 0x89, 0x7B),
		Color.FromArgb(0x5C, 0x6B, 0xC0), Color.FromArgb(0x79, 0x55, 0x48),
	};

	/// <summary>
	/// The picture of the contact, else the one found for the address (the lookup may finish
	/// later), else a monogram of the name (when monograms are on), else the default silhouette.
	/// </summary>
	internal static UIAvatar GetAvatarWithFallback(IContact? contact, string? email, DesktopAvatarManager avatarManager, string? fallbackName = null)
	{
		if (contact?.Avatar is { Length: > 0 } data && FromData(data) is { } contactImage)
			return new UIAvatar(contactImage) { Key = "contact:" + contact.ComponentUid };

		email ??= contact?.Emails.FirstOrDefault()?.Email?.Address;
		if (!string.IsNullOrWhiteSpace(email))
		{
			LookupResult found = avatarManager.TryFindAvatarMaybeAsync(email!);
			if (found.Image != null)
				return new UIAvatar(new Bitmap(found.Image)) { Key = "address:" + email!.ToLowerInvariant() };
		}

		string? name = !string.IsNullOrWhiteSpace(fallbackName) ? fallbackName : contact?.Caption;
		if (string.IsNullOrWhiteSpace(name))
			name = email;
		if (CommonSettings.ShowMonogramAvatars && !string.IsNullOrWhiteSpace(name))
		{
			string initials = GetInitials(name!);
			Color color = monogramColors[(int)((uint)StringComparer.OrdinalIgnoreCase.GetHashCode(name!) % monogramColors.Length)];
			return new UIAvatar(DrawMonogram(initials, color)) { Key = "monogram:" + initials + ":" + color.ToArgb().ToString("X8") };
		}
		return UIAvatar.Default;
	}

	/// <summary>
	/// The key under which the downloaded avatar of the address is kept in the image cache (the one
	/// GetAvatarWithFallback gives the avatar of an address).
	/// </summary>
	public static string GetDownloadedAvatarImageCacheKey(string email) => "address:" + email.ToLowerInvariant();

	/// <summary>
	/// The image stored in the bytes, or null when they hold none.
	/// </summary>
	public static Image? FromData(byte[]? data)
	{
		if (data == null || data.Length == 0)
			return null;
		try
		{
			using var stream = new MemoryStream(data);
			using var image = Image.FromStream(stream);
			return new Bitmap(image);
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	/// <summary>
	/// The image as PNG bytes (null for no image).
	/// </summary>
	public static byte[]? ToData(Image? image)
	{
		if (image == null)
			return null;
		using var stream = new MemoryStream();
		image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
		return stream.ToArray();
	}

	private static string GetInitials(string name)
	{
		string[] words = name.Split(new[] { ' ', '.', '_', '-', '@' }, StringSplitOptions.RemoveEmptyEntries)
			.Where(w => char.IsLetterOrDigit(w[0]))
			.ToArray();
		if (words.Length == 0)
			return name.Substring(0, 1).ToUpperInvariant();
		if (words.Length == 1 || name.Contains('@'))
			return words[0].Substring(0, 1).ToUpperInvariant();
		return (words[0].Substring(0, 1) + words[words.Length - 1].Substring(0, 1)).ToUpperInvariant();
	}

	private static Image DrawMonogram(string initials, Color color)
	{
		var image = new Bitmap(96, 96);
		using var g = Graphics.FromImage(image);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
		g.Clear(color);
		using var font = new Font(FontFamily.GenericSansSerif, initials.Length > 1 ? 32 : 40, FontStyle.Regular, GraphicsUnit.Pixel);
		using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
		g.DrawString(initials, font, Brushes.White, new RectangleF(0, 0, image.Width, image.Height), format);
		return image;
	}
}
