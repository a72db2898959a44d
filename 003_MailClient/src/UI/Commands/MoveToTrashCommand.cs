using System.Linq;
using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient.UI.Commands;

/// <summary>
/// The command that deletes items of one kind (events, tasks, ...): they go to the trash folder
/// of their account, or are deleted for good (see <see cref="BaseMoveToTrashCommandFactory"/>).
/// </summary>
/// <typeparam name="TItem">The kind of item.</typeparam>
/// <typeparam name="TRepositoryItem">The stored form of the item.</typeparam>
public static class MoveToTrashCommand<TItem, TRepositoryItem>
	where TItem : StoredItem
{
	/// <param name="items">The items to delete.</param>
	/// <param name="allowUndo">A move to the trash may be recorded for undo.</param>
	/// <param name="permanently">The items are deleted for good, not moved to the trash.</param>
	/// <param name="waitForCompletion">The work runs before the command returns.</param>
	/// <param name="markAsRead">Mails are marked read before they go to the trash.</param>
	/// <param name="longOperationService">Runs the work with progress.</param>
	/// <param name="trashFolderNotFound">Asked when an item's account has no trash folder: true
	/// deletes those items for good; null deletes them without asking.</param>
	/// <param name="owner">The window the questions belong to.</param>
	public static ICommandWithUndo Create(IEnumerable<TItem> items, bool allowUndo, bool permanently, bool waitForCompletion, bool markAsRead,
		ILongOperationService longOperationService, Func<Folder, bool>? trashFolderNotFound, IWin32Window? owner)
	{
		return BaseMoveToTrashCommandFactory.Create(items.Cast<object>(), allowUndo, permanently, markAsRead, longOperationService, trashFolderNotFound!, waitForCompletion, owner!);
	}
}
