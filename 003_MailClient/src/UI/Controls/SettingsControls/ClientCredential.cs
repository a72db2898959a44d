namespace MailClient.UI.Controls.SettingsControls;

/// <summary>
/// The sign-in of a client (user name with its domain, and password).
/// </summary>
public class ClientCredential
{
	public ClientCredential(string authenticationIdWithDomain, string password)
	{
		AuthenticationIdWithDomain = authenticationIdWithDomain;
		Password = password;
	}

	/// <summary>
	/// The user name with its domain ("DOMAIN\user" or "user@domain").
	/// </summary>
	public string AuthenticationIdWithDomain { get; }

	public string Password { get; }
}
