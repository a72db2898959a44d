namespace MailClient.Storage.Application;

public class Folder
{
}
