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
	private readonly List<(T Item, string Name)> addedCategories = new();

	public MoveToFolderCommand(IEnumerable<T> items, Folder target, IEnumerable<string>? categoryNames, ILongOperationService longOperationService)
	{
		moves = items.Where(i => i.Folder != null && i.Folder != target).Select(i => (i, i.Folder!)).ToList();
		this.target = target;
		this.categoryNames = categoryNames?.ToList() ?? new List<string>();
		this.longOperationService = longOperationService;
	}

	/// <summary>
	/// A move that runs under the program's long operation service.
	/// </summary>
	public MoveToFolderCommand(IEnumerable<T> items, Folder target, IEnumerable<string>? categoryNames)
		: this(items, target, categoryNames, Program.LongOperationService)
	{
	}

	public bool CanUndo => moves.All(m => m.Source.IsPhysical && !m.Source.IsReadOnly);

	/// <summary>
	/// Gives the items the categories and moves them, without recording it for undo.
	/// </summary>
	public void Execute()
	{
		if (moves.Count == 0)
			return;
		addedCategories.Clear();
		longOperationService.InitOperation(Resources.UI.Forms.MovingItems, () =>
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
				group.Key.GetItems<T>().MoveRange(group.Select(m => m.Item).ToList(), target);
		});
	}

	/// <summary>
	/// Takes the categories given by <see cref="Execute"/> away again and moves every item back
	/// to the folder it came from.
	/// </summary>
	public void Undo()
	{
		if (moves.Count == 0)
			return;
		longOperationService.InitOperation(Resources.UI.Forms.MovingItems, () =>
		{
			foreach (var (item, name) in addedCategories)
				item.CategoryNames.Remove(name);
			foreach (var group in moves.GroupBy(m => m.Source))
				target.GetItems<T>().MoveRange(group.Select(m => m.Item).ToList(), group.Key);
		});
	}

	public void SetUndoIfPossibleAndExecute()
	{
		if (moves.Count == 0)
			return;
		Execute();
		if (!CanUndo)
			return;
		UndoManager.UndoManager.Instance.Add(new UndoManager.UndoActions.DelegateUndoAction(Resources.UI.Forms.MovingItems, Undo, Execute));
	}
}
