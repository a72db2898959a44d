using System.Net;
using System.Text.Json.Serialization;
using MailClient.Common.UI;

namespace MailClient.Accounts;

/// <summary>
/// The user name and secret an account signs in with. Immutable: the Set/Clear/With methods
/// return changed copies. The secret is written with the configuration only when it is to be
/// saved; the configuration store encrypts what it writes.
/// </summary>
public sealed class CredentialsConfiguration
{
	/// <summary>No credentials: no user name, no secret.</summary>
	public static CredentialsConfiguration None { get; } = new CredentialsConfiguration(SecretType.Password, string.Empty, (string?)null, false);

	private readonly string? secret;

	[JsonConstructor]
	public CredentialsConfiguration(SecretType secretType, string username, string? storedSecret, bool saveSecret, bool allowIntegratedWindowsAuthentication = false)
	{
		SecretType = secretType;
		Username = username ?? string.Empty;
		secret = storedSecret;
		SaveSecret = saveSecret;
		AllowIntegratedWindowsAuthentication = allowIntegratedWindowsAuthentication;
	}

	/// <summary>Credentials with the secret as typed (an empty secret: none).</summary>
	public CredentialsConfiguration(SecretType secretType, string username, MailClient.Common.UI.Secret<char> secret, bool saveSecret, bool allowIntegratedWindowsAuthentication = false)
		: this(secretType, username, MailClient.Common.UI.Sensitive.IsClear(secret) ? null : MailClient.Common.UI.Sensitive.Reveal(secret), saveSecret, allowIntegratedWindowsAuthentication)
	{
	}

	public SecretType SecretType { get; }

	public string Username { get; }

	/// <summary>Whether the secret is kept between runs.</summary>
	public bool SaveSecret { get; }

	public bool AllowIntegratedWindowsAuthentication { get; }

	/// <summary>The secret as written to the store: only when it is to be saved.</summary>
	public string? StoredSecret => SaveSecret ? secret : null;

	public string RevealPassword() => secret ?? string.Empty;

	public CredentialsConfiguration SetPassword(string? password) => new CredentialsConfiguration(SecretType, Username, password, SaveSecret, AllowIntegratedWindowsAuthentication);

	public CredentialsConfiguration ClearPassword() => SetPassword((string?)null);

	public CredentialsConfiguration WithSaveFlag(bool saveSecret) => new CredentialsConfiguration(SecretType, Username, secret, saveSecret, AllowIntegratedWindowsAuthentication);

	/// <summary>The credentials for .NET network classes.</summary>
	public NetworkCredential ToNetworkCredential() => new NetworkCredential(Username, secret ?? string.Empty);

	/// <summary>The secret as a sensitive value (clear when there is none).</summary>
	public MailClient.Common.UI.Secret<char> Secret => MailClient.Common.UI.Sensitive.From(secret ?? string.Empty);

	/// <summary>A copy under another user name, with the same secret and flags.</summary>
	public CredentialsConfiguration WithUsername(string username) => new CredentialsConfiguration(SecretType, username, secret, SaveSecret, AllowIntegratedWindowsAuthentication);
}
