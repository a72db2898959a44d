namespace MailClient.Storage.Query.TextConversion;

public static class QueryTextConverter
{
}
