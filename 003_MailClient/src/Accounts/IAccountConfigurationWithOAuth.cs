namespace MailClient.Accounts;

/// <summary>A configuration that may sign in through an OAuth provider.</summary>
public interface IAccountConfigurationWithOAuth : IAccountConfiguration
{
	/// <summary>The OAuth provider's name, or empty when the account signs in with a password.</summary>
	string ProviderName { get; set; }

	/// <summary>The scopes the user granted.</summary>
	string[] GrantedScopes { get; set; }
}
