using System.Linq;
using MailClient.UI.Commands;
using MailClient.UI.UndoManager.ItemTransfers;

namespace MailClient.UI.UndoManager.Actions;

/// <summary>
/// Undoes a move of items between folders by moving them back; redo moves them again. Categories
/// the move took off the items are given back on undo.
/// </summary>
public class MoveItemsUndoAction : IUndoAction
{
	private readonly IReadOnlyList<ItemTransfer> transfers;
	private readonly IReadOnlyList<string> removedCategories;

	public MoveItemsUndoAction(string name, IEnumerable<ItemTransfer> transfers, IEnumerable<string> removedCategories = null)
	{
		Name = name ?? string.Empty;
		this.transfers = transfers.ToList();
		this.removedCategories = removedCategories?.ToList() ?? new List<string>();
	}

	public string Name { get; }

	public IReadOnlyList<ItemTransfer> Transfers => transfers;

	public void Undo()
	{
		foreach (var transfer in transfers.Reverse())
		{
			StoredItemOperations.Move(transfer.Items.Where(i => ReferenceEquals(i.Folder, transfer.Target)).ToList(), transfer.Source);
			StoredItemOperations.AddCategories(transfer.Items, removedCategories);
		}
	}

	public void Redo()
	{
		foreach (var transfer in transfers)
		{
			StoredItemOperations.Move(transfer.Items.Where(i => ReferenceEquals(i.Folder, transfer.Source)).ToList(), transfer.Target);
			StoredItemOperations.RemoveCategories(transfer.Items, removedCategories);
		}
	}

	public override string ToString() => Name;
}
