using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.OfflineAddressBook;

/// <summary>The configuration of an offline address book sub-account (the address list of an Exchange server).</summary>
public class OabAccount : ServiceAccount
{
	public OabAccount(OabAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Contact)
	{
	}

	protected override Uri? ServiceUri => ToUri(((OabAccountConfiguration)Configuration).Server);
}
