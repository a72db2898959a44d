using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.UI.Commands;

/// <summary>
/// Makes the command that moves items into a folder.
/// </summary>
public static class BaseMoveToFolderCommandFactory
{
	/// <param name="items">The items to move.</param>
	/// <param name="targetFolder">Where they go.</param>
	/// <param name="categoryNames">Categories the items get on the way (a folder that stands for a category), or null.</param>
	public static ICommandWithUndo Create<T>(IEnumerable<T> items, Folder targetFolder, IEnumerable<string>? categoryNames, AccountManager accountManager, Settings.Settings settings, ILongOperationService longOperationService) where T : StoredItem =>
		new MoveToFolderCommand<T>(items, targetFolder, categoryNames, longOperationService);
}
