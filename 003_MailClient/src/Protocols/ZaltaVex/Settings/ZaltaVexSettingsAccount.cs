using System.Net;
using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols.ZaltaVex.Settings;

/// <summary>
/// The settings sub-account of a ZaltaVex server. It can ask the server for the program's
/// activation key that the server's licence includes (GET {server}/api/desktop/license-key,
/// signed in with the account's credentials); a refusal leaves the configuration's key as it was.
/// </summary>
public class ZaltaVexSettingsAccount : ServiceAccount
{
	private const string LicenseKeyPath = "api/desktop/license-key";

	public ZaltaVexSettingsAccount(ZaltaVexSettingsAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	public ZaltaVexSettingsAccountConfiguration SettingsConfiguration => (ZaltaVexSettingsAccountConfiguration)Configuration;

	protected override Uri? ServiceUri => ToUri(SettingsConfiguration.Server);

	/// <summary>Asks the server for the activation key and keeps it in the configuration; the key, or null when the server gave none.</summary>
	public async Task<string?> GetKeyAsync(CancellationToken cancellationToken)
	{
		var server = ServiceUri;
		if (server == null)
			return null;
		var uri = new Uri(new Uri(server.GetLeftPart(UriPartial.Authority) + "/"), LicenseKeyPath);
		using var client = InteractionController.CreateHttpClient(GetSignInCredentials(), Configuration.EnableLog ? InteractionController.GetProtocolLog(Configuration) : null);
		using var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
		if (response.StatusCode != HttpStatusCode.OK)
			return null;
		string key = (await response.Content.ReadAsStringAsync().ConfigureAwait(false)).Trim();
		if (key.Length == 0)
			return null;
		SettingsConfiguration.LicenseKey = key;
		return key;
	}
}
