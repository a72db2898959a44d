/*
 * Wraps a calendar configuration of this kind as a service account that keeps calendar and task
 * folders and takes its service address from the configuration's Server text.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Gdata;

/// <summary>A Google calendar sub-account.</summary>
public class GdataCalendarAccount : ServiceAccount
{
	public GdataCalendarAccount(GdataCalendarAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Calendar | FolderType.Task)
	{
	}

	/// <summary>
	/// The cast assumes the account was built from its own configuration type.
	/// </summary>
	protected override Uri? ServiceUri => ToUri(((GdataCalendarAccountConfiguration)Configuration).Server);
}
