namespace MailClient.Storage.Application;

public class FolderType
{
}
