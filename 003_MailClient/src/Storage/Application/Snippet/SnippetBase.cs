namespace MailClient.Storage.Application.Snippet;

public class SnippetBase
{
}
