namespace MailClient.Protocols.CloudStorage.LeitzCloud;

public class LeitzCloudAccountConfiguration
{
}
