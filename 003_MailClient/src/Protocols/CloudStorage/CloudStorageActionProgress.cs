namespace MailClient.Protocols.CloudStorage;

public class CloudStorageActionProgress
{
}
