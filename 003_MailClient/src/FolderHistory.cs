namespace MailClient;

public class FolderHistory
{
}
