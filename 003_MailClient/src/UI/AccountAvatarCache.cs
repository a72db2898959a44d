using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using MailClient.Accounts;

namespace MailClient.UI;

/// <summary>
/// The pictures shown for accounts: a set of built-in avatars (AvatarType 0 is the default one) or
/// a picture of the user's own, kept in the account configuration. Scaled images are cached per
/// configuration and size.
/// </summary>
public static class AccountAvatarCache
{
	private const int BuiltInAvatarSize = 64;

	// Background colours of the built-in avatars; the first is the default avatar.
	private static readonly Color[] builtInColors =
	{
		Color.FromArgb(0x8A, 0x8A, 0x8A),
		Color.FromArgb(0x2D, 0x7D, 0xD2),
		Color.FromArgb(0x2E, 0xA0, 0x5A),
		Color.FromArgb(0xE0, 0x8E, 0x1B),
		Color.FromArgb(0xD2, 0x3F, 0x3F),
		Color.FromArgb(0x8E, 0x4D, 0xC9),
		Color.FromArgb(0x1B, 0xA5, 0xA5),
		Color.FromArgb(0xC9, 0x4D, 0x9A),
	};

	private static readonly object sync = new object();

	private static List<Image>? allAvatars;

	private static readonly Dictionary<(IAccountConfigurationWithAvatar, Size), Image> cache = new();

	/// <summary>
	/// The built-in avatars, in AvatarType order (the first is the default).
	/// </summary>
	public static IReadOnlyList<Image> AllAvatars
	{
		get
		{
			lock (sync)
			{
				return allAvatars ??= builtInColors.Select(DrawBuiltInAvatar).ToList();
			}
		}
	}

	/// <summary>
	/// The picture of an account, scaled to <paramref name="size"/>.
	/// </summary>
	public static Image GetAccountImage(IAccount? account, Size size)
	{
		return GetAccountImage(account?.Configuration as IAccountConfigurationWithAvatar, size);
	}

	/// <summary>
	/// The picture of an account configuration, scaled to <paramref name="size"/>; the default
	/// avatar when the configuration has no picture. The image is shared: callers must not dispose it.
	/// </summary>
	public static Image GetAccountImage(IAccountConfigurationWithAvatar? config, Size size)
	{
		lock (sync)
		{
			if (config != null && cache.TryGetValue((config, size), out var cached))
				return cached;

			Image source = null;
			bool ownSource = false;
			if (config?.Avatar is { Length: > 0 } bytes)
			{
				try
				{
					using var ms = new MemoryStream(bytes);
					using var decoded = Image.FromStream(ms);
					source = new Bitmap(decoded);
					ownSource = true;
				}
				catch (ArgumentException)
				{
					// Unreadable picture bytes: the built-in avatar is shown.
				}
			}
			if (source == null)
			{
				var list = AllAvatars;
				int type = config?.AvatarType ?? 0;
				source = list[type >= 0 && type < list.Count ? type : 0];
			}

			var scaled = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			using (var g = Graphics.FromImage(scaled))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.DrawImage(source, new Rectangle(Point.Empty, scaled.Size));
			}
			if (ownSource)
				source.Dispose();

			if (config != null)
				cache[(config, size)] = scaled;
			return scaled;
		}
	}

	/// <summary>
	/// Gives the account one of the built-in avatars (0: the default one).
	/// </summary>
	public static void SetAccountImage(IAccountConfigurationWithAvatar config, int avatarType)
	{
		config.Avatar = null;
		config.AvatarType = avatarType;
		Forget(config);
	}

	/// <summary>
	/// Gives the account a picture of its own, stored as PNG in the configuration.
	/// </summary>
	public static void SetAccountImage(IAccountConfigurationWithAvatar config, Image image)
	{
		using (var ms = new MemoryStream())
		{
			image.Save(ms, ImageFormat.Png);
			config.Avatar = ms.ToArray();
		}
		config.AvatarType = null;
		Forget(config);
	}

	private static void Forget(IAccountConfigurationWithAvatar config)
	{
		lock (sync)
		{
			foreach (var key in cache.Keys.Where(k => ReferenceEquals(k.Item1, config)).ToList())
			{
				cache[key].Dispose();
				cache.Remove(key);
			}
		}
	}

	/// <summary>
	/// A built-in avatar: a person outline on a coloured circle.
	/// </summary>
	private static Image DrawBuiltInAvatar(Color color)
	{
		var bmp = new Bitmap(BuiltInAvatarSize, BuiltInAvatarSize);
		using var g = Graphics.FromImage(bmp);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		using (var back = new SolidBrush(color))
			g.FillEllipse(back, 0, 0, BuiltInAvatarSize - 1, BuiltInAvatarSize - 1);
		using (var fore = new SolidBrush(Color.FromArgb(230, Color.White)))
		{
			int s = BuiltInAvatarSize;
			g.FillEllipse(fore, s * 0.34f, s * 0.18f, s * 0.32f, s * 0.32f);
			using var clip = new GraphicsPath();
			clip.AddEllipse(0, 0, s - 1, s - 1);
			g.SetClip(clip);
			g.FillEllipse(fore, s * 0.18f, s * 0.56f, s * 0.64f, s * 0.6f);
		}
		return bmp;
	}
}
