namespace MailClient.Storage.Application;

public class FolderFlags
{
}
