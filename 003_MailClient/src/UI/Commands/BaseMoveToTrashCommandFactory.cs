using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.UI.UndoManager.Actions;
using MailClient.UI.UndoManager.ItemTransfers;

namespace MailClient.UI.Commands;

/// <summary>
/// Makes the command that deletes items: moves them to the trash folder of their account (which
/// can be undone), or deletes them for good when asked to, when they already are in the trash, or
/// when their account has no trash folder and the user agrees.
/// </summary>
public static class BaseMoveToTrashCommandFactory
{
	/// <param name="items">The items (mails, events, tasks, contacts, notes).</param>
	/// <param name="allowUndo">A move to the trash may be recorded for undo.</param>
	/// <param name="permanently">The items are deleted for good, not moved to the trash.</param>
	/// <param name="markAsRead">Mails are marked read before they go to the trash.</param>
	/// <param name="longOperationService">Runs the work with progress; null runs it at once.</param>
	/// <param name="trashFolderNotFound">Asked when an item's account has no trash folder: true
	/// deletes those items for good, false keeps them.</param>
	/// <param name="waitForCompletion">The work runs before the command returns.</param>
	/// <param name="owner">The window the questions belong to.</param>
	public static ICommandWithUndo Create(IEnumerable<object> items, bool allowUndo, bool permanently, bool markAsRead,
		ILongOperationService longOperationService, Func<Folder, bool> trashFolderNotFound, bool waitForCompletion = false, IWin32Window owner = null)
	{
		return new MoveToTrashCommand(StoredItemOperations.StoredItems(items), allowUndo, permanently, markAsRead, longOperationService, trashFolderNotFound, waitForCompletion);
	}

	private sealed class MoveToTrashCommand : ItemsCommand
	{
		private readonly List<StoredItem> items;
		private readonly bool allowUndo;
		private readonly bool permanently;
		private readonly bool markAsRead;
		private readonly Func<Folder, bool> trashFolderNotFound;

		public MoveToTrashCommand(List<StoredItem> items, bool allowUndo, bool permanently, bool markAsRead,
			ILongOperationService longOperationService, Func<Folder, bool> trashFolderNotFound, bool waitForCompletion)
			: base(longOperationService, waitForCompletion)
		{
			this.items = items;
			this.allowUndo = allowUndo;
			this.permanently = permanently;
			this.markAsRead = markAsRead;
			this.trashFolderNotFound = trashFolderNotFound;
		}

		public override bool CanUndo => allowUndo && !permanently && items.Count > 0;

		protected override string Name => items.Count == 1 ? "Deleting item" : $"Deleting {items.Count} items";

		protected override MailClient.UI.UndoManager.IUndoAction Run()
		{
			var toDelete = new List<StoredItem>();
			var transfers = new List<ItemTransfer>();

			foreach (var group in items.Where(i => i.Folder != null).GroupBy(i => i.Folder))
			{
				var folder = group.Key;
				var trash = permanently ? null : FindTrashFolder(folder);
				// Items already in the trash (or without a trash to go to) are deleted for good.
				if (permanently || ReferenceEquals(trash, folder))
				{
					toDelete.AddRange(group);
				}
				else if (trash == null)
				{
					if (trashFolderNotFound == null || trashFolderNotFound(folder))
						toDelete.AddRange(group);
				}
				else
				{
					if (markAsRead)
					{
						var unread = group.OfType<MailItem>().Where(m => m.IsUnread).ToList();
						if (unread.Count > 0)
							folder.MailItems.MarkAsRead(unread);
					}
					transfers.Add(new ItemTransfer(folder, trash, group));
				}
			}

			foreach (var transfer in transfers)
				StoredItemOperations.Move(transfer.Items, transfer.Target);
			if (toDelete.Count > 0)
				StoredItemOperations.Delete(toDelete);

			return transfers.Count > 0 ? new MoveItemsUndoAction(Name, transfers) : null;
		}

		private static Folder FindTrashFolder(Folder folder)
		{
			if (folder.SpecialType == SpecialFolderType.Trash)
				return folder;
			if (folder.Account is IAccountWithFolder account && account.CanHaveSpecialFolder(SpecialFolderType.Trash))
				return account.GetSpecialFolder(SpecialFolderType.Trash);
			return null;
		}
	}
}
