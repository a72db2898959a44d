namespace MailClient.Storage.IndexedAttachment.Query;

public class ParentItemTypeQuery
{
}
