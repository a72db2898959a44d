namespace MailClient.Storage.Application.Snippet;

public static class BaseSnippetList
{
}
