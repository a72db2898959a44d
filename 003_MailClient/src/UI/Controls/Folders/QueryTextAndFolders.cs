using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// What a search folder shows: the canonical search text and the folders it searches.
/// </summary>
public class QueryTextAndFolders
{
	public QueryTextAndFolders(string text, IReadOnlyList<Folder>? folders, bool includeArchive = false, bool includeJunk = false)
	{
		Text = text;
		Folders = folders;
		IncludeArchive = includeArchive;
		IncludeJunk = includeJunk;
	}

	public string Text { get; }

	/// <summary>
	/// The searched folders; null stands for the folders of the global (all accounts) folder.
	/// </summary>
	public IReadOnlyList<Folder>? Folders { get; }

	public bool IncludeArchive { get; }

	public bool IncludeJunk { get; }
}
