namespace MailClient.Storage.Contact.Query;

public static class DayOfTheYearQuery
{
}
