namespace MailClient.Protocols.CloudStorage.CloudStorageManager;

public interface ICloudStorageManager
{
}
