/*
 * Gives a Slack account the address its inherited online check queries, taken from the configured
 * Server through ToUri. It is created with FolderType.Chat, so a stand-alone account keeps chat
 * folders of its own.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Slack;

/// <summary>A Slack account.</summary>
public class SlackAccount : ServiceAccount
{
	public SlackAccount(SlackAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Chat)
	{
	}

	protected override Uri? ServiceUri => ToUri(((SlackAccountConfiguration)Configuration).Server);
}
