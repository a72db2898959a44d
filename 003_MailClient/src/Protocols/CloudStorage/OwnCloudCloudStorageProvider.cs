namespace MailClient.Protocols.CloudStorage;

public class OwnCloudCloudStorageProvider
{
}
