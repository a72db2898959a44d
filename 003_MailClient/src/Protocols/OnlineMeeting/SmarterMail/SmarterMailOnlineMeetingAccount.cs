/*
 * Ties a SmarterMail meeting configuration to the shared ServiceAccount behaviour with
 * FolderType.None, and exposes the configured server text, turned into a Uri by ToUri, as the
 * service address.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.OnlineMeeting.SmarterMail;

/// <summary>A SmarterMail online meeting sub-account.</summary>
public class SmarterMailOnlineMeetingAccount : ServiceAccount
{
	public SmarterMailOnlineMeetingAccount(SmarterMailAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	/// <summary>
	/// The cast relies on Configuration being the object the constructor passed to the base.
	/// </summary>
	protected override Uri? ServiceUri => ToUri(((SmarterMailAccountConfiguration)Configuration).Server);
}
