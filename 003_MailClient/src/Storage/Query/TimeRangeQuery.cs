namespace MailClient.Storage.Query;

public class TimeRangeQuery
{
}
