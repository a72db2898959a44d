namespace MailClient;

public class SnippetList
{
}
