namespace MailClient.Storage.Filter;

public class Filter
{
}
