using MailClient.Storage.Application;

namespace MailClient.UI.Commands;

/// <summary>
/// Moves items into a folder (and gives them categories, for a folder that stands for a
/// category); undoing it moves every item back to the folder it came from.
/// </summary>
public class MoveToFolderCommand<T> : ICommandWithUndo where T : StoredItem
{
	private readonly List<(T Item, Folder Source)> moves;
	private readonly Folder target;
	private readonly IReadOnlyList<string> categoryNames;
	private readonly ILongOperationService longOperationService;

	public MoveToFolderCommand(IEnumerable<T> items, Folder target, IEnumerable<string>? categoryNames, ILongOperationService longOperationService)
	{
		moves = items.Where(i => i.Folder != null && i.Folder != target).Select(i => (i, i.Folder!)).ToList();
		this.target = target;
		this.categoryNames = categoryNames?.ToList() ?? new List<string>();
		this.longOperationService = longOperationService;
	}

	public bool CanUndo => moves.All(m => m.Source.IsPhysical && !m.Source.IsReadOnly);

	public void SetUndoIfPossibleAndExecute()
	{
		if (moves.Count == 0)
			return;
		var addedCategories = new List<(T Item, string Name)>();
		longOperationService.InitOperation(Resources.UI.Forms.MovingItems, cancellationToken =>
		{
			foreach (var (item, _) in moves)
			{
				foreach (string name in categoryNames)
				{
					if (item.CategoryNames.Add(name))
						addedCategories.Add((item, name));
				}
			}
			foreach (var group in moves.GroupBy(m => m.Source))
				group.Key.GetItems<T>().MoveRange(group.Select(m => m.Item).ToList(), target, cancellationToken);
		});
		if (!CanUndo)
			return;
		UndoManager.UndoManager.Instance.Add(new UndoManager.UndoManager.UndoAction(
			() => longOperationService.InitOperation(Resources.UI.Forms.MovingItems, () =>
			{
				foreach (var (item, name) in addedCategories)
					item.CategoryNames.Remove(name);
				foreach (var group in moves.GroupBy(m => m.Source))
					target.GetItems<T>().MoveRange(group.Select(m => m.Item).ToList(), group.Key);
			}),
			() => SetUndoIfPossibleAndExecute()));
	}
}
