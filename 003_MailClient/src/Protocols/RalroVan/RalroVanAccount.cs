/*
 * Gives a RalroVan sub-account its service address and a way to upload a log file. ServiceUri
 * turns the configured Server text into an address through ToUri. The inherited online check and
 * SendLogs both use that address with the account's sign-in credentials.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.RalroVan;

/// <summary>A RalroVan teleconference sub-account.</summary>
public class RalroVanAccount : ServiceAccount
{
	public RalroVanAccount(RalroVanAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	protected override Uri? ServiceUri => ToUri(((RalroVanAccountConfiguration)Configuration).Server);

	/// <summary>
	/// Sends the application's logs with the user's message to the RalroVan server (its "logs" address).
	/// </summary>
	public void SendLogs(string message, FileInfo logFile, CancellationToken cancellationToken)
	{
		// An empty or unparsable Server gives a null address, so this throws before any request is
		// built.
		var uri = ServiceUri ?? throw new InvalidOperationException(Configuration.AccountName + ": no server address is set.");
		using var client = InteractionController.CreateHttpClient(GetSignInCredentials(), Configuration.EnableLog ? InteractionController.GetProtocolLog(Configuration) : null);
		using var content = new MultipartFormDataContent();
		// A null message is sent as an empty field, so the field is still sent.
		content.Add(new StringContent(message ?? string.Empty), "message");
		using var stream = logFile.OpenRead();
		content.Add(new StreamContent(stream), "logs", logFile.Name);
		using var response = client.PostAsync(new Uri(uri, "logs"), content, cancellationToken).GetAwaiter().GetResult();
		response.EnsureSuccessStatusCode();
	}
}
