/*
 * Builds the live ActiveSync account: it hands the stores and the binding account to
 * ServiceAccount, with mail, calendar, contact and task folders. It takes the service address from
 * the configuration's Server string.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.AirSync;

/// <summary>The configuration of an Exchange ActiveSync sub-account.</summary>
public class AirSyncAccount : ServiceAccount
{
	public AirSyncAccount(AirSyncAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Mail | FolderType.Calendar | FolderType.Contact | FolderType.Task)
	{
	}

	/// <summary>
	/// The cast holds because the constructor only accepts an AirSyncAccountConfiguration.
	/// </summary>
	protected override Uri? ServiceUri => ToUri(((AirSyncAccountConfiguration)Configuration).Server);
}
