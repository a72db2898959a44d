/*
 * Derives the address that the inherited online check queries from the configured BaseUrl.
 */
using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols.RocketChat;

/// <summary>A Rocket.Chat account; going online checks that the server's REST interface (api/info) answers.</summary>
public class RocketChatAccount : ServiceAccount
{
	public RocketChatAccount(RocketChatAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Chat)
	{
	}

	protected override Uri? ServiceUri
	{
		get
		{
			var server = ToUri(((RocketChatAccountConfiguration)Configuration).BaseUrl);
			return server == null ? null : new Uri(new Uri(server.GetLeftPart(UriPartial.Path).TrimEnd('/') + "/"), "api/info");
		}
	}
}
