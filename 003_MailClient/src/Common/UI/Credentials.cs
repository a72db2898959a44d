using MailClient.Accounts;
using MailClient.UI.Controls.SettingsControls;

namespace MailClient.Common.UI;

/// <summary>
/// The sign-in of an account: the user name and password of its configuration.
/// </summary>
public class Credentials
{
	private readonly AccountConfiguration configuration;
	private readonly IInteractionController interactionController;
	private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, CredentialsConfiguration> cache = new System.Collections.Concurrent.ConcurrentDictionary<string, CredentialsConfiguration>();

	public Credentials(AccountConfiguration configuration, IInteractionController interactionController)
	{
		this.configuration = configuration;
		this.interactionController = interactionController;
	}

	public string UserName => Cached.Username;

	public string Password => Cached.RevealPassword();

	/// <summary>
	/// The sign-in of the configuration, kept by configuration id for the session: the credentials
	/// last read, replaced when the configuration gets new ones, dropped by <see cref="ClearCacheForConfiguration"/>.
	/// </summary>
	private CredentialsConfiguration Cached
	{
		get
		{
			string? id = configuration.ConfigurationUID;
			if (string.IsNullOrEmpty(id))
				return configuration.Credentials;
			// Credentials replaced on the configuration since (a changed password) are taken anew.
			var current = configuration.Credentials;
			var cached = cache.GetOrAdd(id!, current);
			if (!ReferenceEquals(cached, current) && current != null)
			{
				cache[id!] = current;
				cached = current;
			}
			return cached;
		}
	}

	/// <summary>
	/// The user name and password as a client sign-in, or null when no user name is set.
	/// </summary>
	public ClientCredential? GetClientCredential()
	{
		return string.IsNullOrEmpty(UserName) ? null : new ClientCredential(UserName, Password);
	}

	/// <summary>
	/// Asks the user to sign in again (the stored sign-in was refused, or <paramref name="forceLogin"/> asks for a
	/// fresh one): the login window with the server's message, filled with the stored user name (and password unless
	/// forced). The answer replaces the account's user name and password (through <paramref name="invoke"/>, which
	/// runs an action on the application's thread); the password is kept for later runs only when the user asks to
	/// save it. False when the user cancelled or the wait was cancelled.
	/// </summary>
	public bool ReacquireCredentials(Func<Action, bool> invoke, CancellationToken cancellationToken, string? serverMessage, bool forceLogin)
	{
		var current = configuration.Credentials;
		var (ui, userName, password, savePassword, _) = interactionController.RequestLogin(
			configuration.AccountName,
			current.Username,
			forceLogin ? null : current.RevealPassword(),
			current.SaveSecret,
			serverMessage,
			false,
			cancellationToken).GetAwaiter().GetResult();

		if (ui != MailClient.Protocols.UIResult.Ok || cancellationToken.IsCancellationRequested)
			return false;

		var updated = new CredentialsConfiguration(current.SecretType, string.IsNullOrEmpty(userName) ? current.Username : userName, password, savePassword,
			current.AllowIntegratedWindowsAuthentication);
		// The configuration is changed on the application's thread (its listeners are the windows and the account
		// list); the caller's next attempt reads the new sign-in, so a worker thread waits until it is applied. On
		// the application's thread itself it is applied at once (the queued change then finds it done).
		// Not disposed: a queued change may still set it after this returns.
		var applied = new ManualResetEventSlim(false);
		void Apply()
		{
			configuration.Credentials = updated;
			applied.Set();
		}
		if (!invoke(Apply) || Marshalling.InvokeForm == null || !Marshalling.InvokeForm.InvokeRequired)
			Apply();
		else
			WaitHandle.WaitAny(new[] { applied.WaitHandle, cancellationToken.WaitHandle });
		return configuration.Credentials == updated;
	}

	/// <summary>The address the OAuth provider signed in, when a sign-in reported one; it may differ from the typed address.</summary>
	public string? OAuthEmailAddress { get; set; }

	/// <summary>The display name of the OAuth profile, when the provider gave one.</summary>
	public string? OAuthName { get; set; }

	/// <summary>
	/// Drops the cached sign-in of the configuration, so the next use reads the (possibly edited)
	/// credentials of the configuration again.
	/// </summary>
	public static void ClearCacheForConfiguration(string configurationId)
	{
		if (configurationId != null)
			cache.TryRemove(configurationId, out _);
	}

	/// <summary>
	/// The sign-in to send to <paramref name="uri"/> and the account's servers (a service that refused the lookup without
	/// one). The sign-in here is the user name and password, which carry no session cookie, so
	/// <paramref name="updateCookie"/> has nothing to renew.
	/// </summary>
	public System.Net.ICredentials GetCredentials(Uri uri, bool updateCookie)
	{
		// One credential for every scheme the service may ask; the wizard reads it back for the
		// account's own servers as well.
		return new System.Net.NetworkCredential(UserName, Password);
	}
}
