/*
 * Wraps a contacts configuration of this kind as a service account that keeps only contact folders
 * and takes its service address from the configuration's Server text.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Gdata;

/// <summary>A Google contacts sub-account.</summary>
public class GdataAccount : ServiceAccount
{
	public GdataAccount(GdataContactsAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Contact)
	{
	}

	/// <summary>
	/// The cast assumes the account was built from its own configuration type.
	/// </summary>
	protected override Uri? ServiceUri => ToUri(((GdataContactsAccountConfiguration)Configuration).Server);
}
