namespace MailClient.Storage.Snippet.Data;

public enum SnippetType
{
	QuickArticle,
	QuickText,
	Quicktext,
	Signature,
	Text,
}
