/*
 * Gives a ZaltaVex chat account the address its inherited online check queries, read from the
 * configured Server through ToUri. It passes FolderType.Chat, so a stand-alone account keeps chat
 * folders of its own.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.ZaltaVex.Chat;

/// <summary>A ZaltaVex chat account.</summary>
public class ZaltaVexChatAccount : ServiceAccount
{
	public ZaltaVexChatAccount(ZaltaVexChatAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Chat)
	{
	}

	protected override Uri? ServiceUri => ToUri(((ZaltaVexChatAccountConfiguration)Configuration).Server);
}
