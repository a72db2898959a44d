namespace MailClient.Protocols.CloudStorage;

public interface ICloudStorageAccountConfiguration
{
}
