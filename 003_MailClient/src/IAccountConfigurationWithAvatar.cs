namespace MailClient;

/// <summary>An account configuration with a picture of its own.</summary>
public interface IAccountConfigurationWithAvatar
{
	/// <summary>The picture data; null when the account has none.</summary>
	byte[]? Avatar { get; set; }
}
