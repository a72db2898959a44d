namespace MailClient;

/// <summary>A configuration that carries the picture shown for the account.</summary>
public interface IAccountConfigurationWithAvatar : IAccountConfiguration
{
	/// <summary>What kind of picture it is (null or 0: the default picture).</summary>
	int? AvatarType { get; set; }

	/// <summary>The picture's bytes, or null.</summary>
	byte[]? Avatar { get; set; }
}
