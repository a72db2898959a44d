namespace MailClient;

public class EmailSuggestionProvider
{
}
