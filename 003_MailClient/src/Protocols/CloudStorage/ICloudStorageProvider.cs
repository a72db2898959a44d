namespace MailClient.Protocols.CloudStorage;

public interface ICloudStorageProvider
{
}
