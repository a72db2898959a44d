namespace MailClient.Protocols.CloudStorage;

public class LeitzCloudCloudStorageProvider
{
}
