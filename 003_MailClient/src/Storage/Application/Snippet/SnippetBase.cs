namespace MailClient.Storage.Application.Snippet;

/// <summary>
/// A named entry of the snippet lists (a snippet, or a group of them).
/// </summary>
public class SnippetBase
{
	public string Name { get; set; } = string.Empty;

	public override string ToString() => Name;
}
