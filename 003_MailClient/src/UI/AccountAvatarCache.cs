using System.Drawing;
using System.Drawing.Imaging;
using MailClient.Accounts;

namespace MailClient.UI;

/// <summary>
/// The pictures of the accounts: a picture of the user's own (kept in the account's
/// configuration), or one of the built-in pictures (by its number; 0 is the default picture).
/// The pictures read from the configurations are kept, per configuration.
/// </summary>
public static class AccountAvatarCache
{
	/// <summary>
	/// The AvatarType of a picture of the user's own.
	/// </summary>
	public const int CustomAvatar = -1;

	private static readonly Dictionary<string, Image> customImages = new Dictionary<string, Image>();
	private static List<Image>? builtIn;

	/// <summary>
	/// The built-in pictures, by their number.
	/// </summary>
	public static IReadOnlyList<Image> AllAvatars =>
		builtIn ??= new List<Image> { MultiResImageResources.Avatar.GetSuitableImageForSize(new Size(64, 64)) };

	/// <summary>
	/// The picture of an account (or of an account configuration) at the size.
	/// </summary>
	public static Image GetAccountImage(object? account, Size size)
	{
		var config = account as IAccountConfigurationWithAvatar ?? (account as IAccount)?.Configuration as IAccountConfigurationWithAvatar;
		if (config != null && config.AvatarType == CustomAvatar && config.Avatar is { Length: > 0 } bytes)
		{
			Image image;
			lock (customImages)
			{
				if (!customImages.TryGetValue(config.ConfigurationUID, out image))
				{
					using var stream = new MemoryStream(bytes);
					using var read = Image.FromStream(stream);
					customImages[config.ConfigurationUID] = image = new Bitmap(read);
				}
			}
			return new Bitmap(image, size);
		}
		int index = config?.AvatarType ?? 0;
		if (index > 0 && index < AllAvatars.Count)
			return new Bitmap(AllAvatars[index], size);
		return MultiResImageResources.Avatar.GetSuitableImageForSize(size);
	}

	/// <summary>
	/// Gives the account one of the built-in pictures.
	/// </summary>
	public static void SetAccountImage(IAccountConfigurationWithAvatar config, int index)
	{
		config.AvatarType = index;
		config.Avatar = null;
		lock (customImages)
			customImages.Remove(config.ConfigurationUID);
	}

	/// <summary>
	/// Gives the account a picture of the user's own.
	/// </summary>
	public static void SetAccountImage(IAccountConfigurationWithAvatar config, Image image)
	{
		using var stream = new MemoryStream();
		image.Save(stream, ImageFormat.Png);
		config.Avatar = stream.ToArray();
		config.AvatarType = CustomAvatar;
		lock (customImages)
			customImages[config.ConfigurationUID] = new Bitmap(image);
	}
}
