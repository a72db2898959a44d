/*
 * Gives a TurkCell sub-account the address its inherited online check queries, read from the
 * configured Server through ToUri. It passes FolderType.Mail, so a stand-alone account keeps mail
 * folders of its own.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.TurkCell;

/// <summary>A TurkCell sub-account.</summary>
public class TurkCellAccount : ServiceAccount
{
	public TurkCellAccount(TurkCellAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Mail)
	{
	}

	protected override Uri? ServiceUri => ToUri(((TurkCellAccountConfiguration)Configuration).Server);
}
