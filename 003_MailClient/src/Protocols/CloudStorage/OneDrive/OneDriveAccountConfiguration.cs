namespace MailClient.Protocols.CloudStorage.OneDrive;

public class OneDriveAccountConfiguration
{
}
