namespace MailClient.Storage.Query;

public class RecurringItemTypeQuery
{
}
