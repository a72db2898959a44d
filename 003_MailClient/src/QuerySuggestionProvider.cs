namespace MailClient;

public class QuerySuggestionProvider
{
}
