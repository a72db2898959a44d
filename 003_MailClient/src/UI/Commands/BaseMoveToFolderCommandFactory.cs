using System.Linq;
using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.UI.UndoManager.Actions;
using MailClient.UI.UndoManager.ItemTransfers;

namespace MailClient.UI.Commands;

/// <summary>
/// Makes the command that moves items into a folder. The move can be undone. Items moved out of a
/// category view lose that category (they leave the view they were dragged from), and get it back
/// on undo.
/// </summary>
public static class BaseMoveToFolderCommandFactory
{
	/// <param name="items">The items to move.</param>
	/// <param name="target">The folder they go to.</param>
	/// <param name="categoryNames">The categories of the view the items come from, or null.</param>
	/// <param name="accountManager">The accounts (a move into a read-only folder is refused).</param>
	/// <param name="settings">The program's settings.</param>
	/// <param name="longOperationService">Runs the work with progress; null runs it at once.</param>
	public static ICommandWithUndo Create(IEnumerable<object> items, Folder target, IEnumerable<string> categoryNames,
		AccountManager accountManager, MailClient.Settings.Settings settings, ILongOperationService longOperationService)
	{
		if (target == null)
			throw new ArgumentNullException(nameof(target));
		return new MoveToFolderCommand(StoredItemOperations.StoredItems(items), target, categoryNames?.ToList() ?? new List<string>(), longOperationService);
	}

	private sealed class MoveToFolderCommand : ItemsCommand
	{
		private readonly List<StoredItem> items;
		private readonly Folder target;
		private readonly List<string> categoryNames;

		public MoveToFolderCommand(List<StoredItem> items, Folder target, List<string> categoryNames, ILongOperationService longOperationService)
			: base(longOperationService, false)
		{
			this.items = items;
			this.target = target;
			this.categoryNames = categoryNames;
		}

		public override bool CanUndo => items.Any(i => i.Folder != null && !ReferenceEquals(i.Folder, target));

		protected override string Name => items.Count == 1 ? $"Moving item to {target.DisplayName}" : $"Moving {items.Count} items to {target.DisplayName}";

		protected override MailClient.UI.UndoManager.IUndoAction Run()
		{
			if (target.IsReadOnly)
				throw new InvalidOperationException($"The folder {target.DisplayName} cannot be changed.");

			var transfers = ItemTransfer.FromItems(items, target).ToList();
			foreach (var transfer in transfers)
				StoredItemOperations.Move(transfer.Items, target);
			StoredItemOperations.RemoveCategories(items, categoryNames);

			return transfers.Count > 0 ? new MoveItemsUndoAction(Name, transfers, categoryNames) : null;
		}
	}
}
