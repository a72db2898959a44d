namespace MailClient.Protocols.CloudStorage.OwnCloud;

public class OwnCloudAccountConfiguration
{
}
