using MailClient.Storage;
using MailClient.Storage.Application;

namespace MailClient.UI.Schedule;

/// <summary>
/// Something whose items can be searched through a search folder: it makes the view provider
/// the search runs over and finds the folders a saved search names.
/// </summary>
public interface ISearchViewProvider
{
	/// <summary>The view provider of the items the search folder looks into.</summary>
	IViewProvider CreateViewProvider(Folder searchFolder);

	/// <summary>Points a view provider made by <see cref="CreateViewProvider"/> at the search folder again.</summary>
	void UpdateViewProvider(IViewProvider viewProvider, Folder searchFolder);

	/// <summary>The folder at a path that a saved search names.</summary>
	Folder ResolvePath(string folderPath);
}
