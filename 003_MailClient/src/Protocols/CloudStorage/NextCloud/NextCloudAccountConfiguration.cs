namespace MailClient.Protocols.CloudStorage.NextCloud;

public class NextCloudAccountConfiguration
{
}
