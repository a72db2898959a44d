namespace MailClient.Storage.Schedule.Query;

public class SummaryQuery
{
}
