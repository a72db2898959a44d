namespace MailClient.Protocols.CloudStorage.GoogleDrive;

public class GoogleDriveAccountConfiguration
{
}
