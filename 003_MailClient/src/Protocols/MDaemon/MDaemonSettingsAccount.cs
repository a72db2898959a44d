/*
 * Ties an MDaemon settings configuration to the shared ServiceAccount behaviour, passing
 * FolderType.None so no folder kind is given, and exposes the configured server text, turned into
 * a Uri by ToUri, as the service address.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.MDaemon;

/// <summary>The configuration of an MDaemon settings sub-account (rules, signatures, automatic replies kept on the server).</summary>
public class MDaemonSettingsAccount : ServiceAccount
{
	public MDaemonSettingsAccount(MDaemonSettingsAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	/// <summary>
	/// The cast relies on Configuration being the configuration object the constructor passed to
	/// the base.
	/// </summary>
	protected override Uri? ServiceUri => ToUri(((MDaemonSettingsAccountConfiguration)Configuration).Server);
}
