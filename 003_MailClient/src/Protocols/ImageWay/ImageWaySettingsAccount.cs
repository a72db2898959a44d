using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols.ImageWay;

/// <summary>An ImageWay settings sub-account.</summary>
public class ImageWaySettingsAccount : ServiceAccount
{
	public ImageWaySettingsAccount(ImageWaySettingsAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.None)
	{
	}

	protected override Uri? ServiceUri => ToUri(((ImageWaySettingsAccountConfiguration)Configuration).Server);
}
