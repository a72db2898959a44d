/*
 * Wraps an ElroRix settings configuration as a service account that keeps no folders and takes its
 * service address from the configuration's Server text.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.ElroRix;

/// <summary>The configuration of an ElroRix settings sub-account.</summary>
public class ElroRixSettingsAccount : ServiceAccount
{
	public ElroRixSettingsAccount(ElroRixSettingsAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	/// <summary>
	/// The cast assumes the account was built from its own configuration type.
	/// </summary>
	protected override Uri? ServiceUri => ToUri(((ElroRixSettingsAccountConfiguration)Configuration).Server);
}
