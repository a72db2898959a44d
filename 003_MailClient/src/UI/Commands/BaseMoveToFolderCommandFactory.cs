using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.UI.Commands;

/// <summary>
/// Makes the commands that move items to a folder.
/// </summary>
public static class BaseMoveToFolderCommandFactory
{
	/// <summary>
	/// The command that moves the items to the folder; the categories given are the ones of the
	/// category folder the items are moved out of (they lose them).
	/// </summary>
	public static ICommandWithUndo Create<T>(IEnumerable<T> items, Folder targetFolder, IEnumerable<string>? categoryNames, AccountManager accountManager, Settings.Settings settings, ILongOperationService longOperationService)
		where T : StoredItem
	{
		return new MoveToFolderCommand<T>(items, targetFolder, categoryNames);
	}
}
