using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage;

/// <summary>Leitz Cloud (and vBoxx Cloud), whose servers speak the ownCloud-compatible WebDAV and sharing interfaces.</summary>
public class LeitzCloudCloudStorageProvider : OwnCloudCloudStorageProvider
{
	public LeitzCloudCloudStorageProvider(ICloudStorageAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController, string serverHost)
		: base(configuration, localDataStore, roamingDataStore, interactionController, serverHost)
	{
	}
}
