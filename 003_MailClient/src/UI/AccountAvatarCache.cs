using System.Drawing;
using System.Drawing.Imaging;

namespace MailClient.UI;

/// <summary>The pictures of the accounts, as their configurations carry them.</summary>
public static class AccountAvatarCache
{
	/// <summary>Avatar type of a picture the user gave (its bytes are in the configuration).</summary>
	private const int CustomAvatarType = 1;

	/// <summary>Gives the account one of the built-in pictures (0: the default one).</summary>
	public static void SetAccountImage(IAccountConfigurationWithAvatar config, int avatarType)
	{
		config.Avatar = null;
		config.AvatarType = avatarType == 0 ? null : avatarType;
	}

	/// <summary>Gives the account the picture; it is kept in the configuration as PNG.</summary>
	public static void SetAccountImage(IAccountConfigurationWithAvatar config, Image image)
	{
		using var stream = new MemoryStream();
		image.Save(stream, ImageFormat.Png);
		config.Avatar = stream.ToArray();
		config.AvatarType = CustomAvatarType;
	}
}
