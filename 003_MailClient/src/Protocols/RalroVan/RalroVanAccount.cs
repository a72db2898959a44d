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
}
