namespace MailClient.Storage.Application.Snippet;

public class UISnippet
{
}
