/*
 * A service account for Gmail settings, built by GdataSettingsAccountConfiguration.CreateAccount.
 * It takes its service address from the configuration's Server.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Gdata;

/// <summary>A Google settings sub-account (signatures, automatic replies, forwarding).</summary>
public class GdataSettingsAccount : ServiceAccount
{
	public GdataSettingsAccount(GdataSettingsAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	/// <summary>
	/// The cast holds because the constructor accepts only a GdataSettingsAccountConfiguration.
	/// </summary>
	protected override Uri? ServiceUri => ToUri(((GdataSettingsAccountConfiguration)Configuration).Server);
}
