namespace MailClient.Storage.Application.Snippet;

/// <summary>
/// A snippet as a row of the signatures dialog (sorted by name).
/// </summary>
public class UISnippet : IComparable<UISnippet>
{
	public UISnippet(Snippet snippet)
	{
		Snippet = snippet;
	}

	public Snippet Snippet { get; }

	public string Name => Snippet.Name;

	public int CompareTo(UISnippet? other) => string.Compare(Name, other?.Name, StringComparison.CurrentCultureIgnoreCase);

	public override string ToString() => Name;
}
