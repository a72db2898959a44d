/*
 * Gives a SmarterMail settings sub-account the address its inherited online check queries, read
 * from the configured Server through ToUri. It passes FolderType.None, so any folder cache it gets
 * is set up for no item type.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.SmarterMail;

/// <summary>A SmarterMail settings sub-account (rules, signatures, automatic replies kept on the server).</summary>
public class SmarterMailSettingsAccount : ServiceAccount
{
	public SmarterMailSettingsAccount(SmarterMailSettingsAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	protected override Uri? ServiceUri => ToUri(((SmarterMailSettingsAccountConfiguration)Configuration).Server);
}
