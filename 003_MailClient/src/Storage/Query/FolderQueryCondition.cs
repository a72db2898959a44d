namespace MailClient.Storage.Query;

public class FolderQueryCondition
{
}
