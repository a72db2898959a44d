namespace MailClient.Storage.Query;

public class FolderFlagsQuery
{
}
