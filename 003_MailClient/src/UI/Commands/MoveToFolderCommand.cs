using MailClient.Storage.Application;

namespace MailClient.UI.Commands;

/// <summary>
/// Moves items to a folder; undoing moves them back to the folders they came from. Items moved
/// out of a category folder lose that category (and get it back on undo).
/// </summary>
public class MoveToFolderCommand<T> : ICommandWithUndo where T : StoredItem
{
	private readonly List<T> items;
	private readonly Folder targetFolder;
	private readonly IReadOnlyCollection<string> removedCategories;
	private readonly Dictionary<T, Folder> sourceFolders = new Dictionary<T, Folder>();

	public MoveToFolderCommand(IEnumerable<T> items, Folder targetFolder, IEnumerable<string>? removedCategories)
	{
		this.items = items.Where(i => i.Folder != null).ToList();
		this.targetFolder = targetFolder;
		this.removedCategories = removedCategories?.ToList() ?? new List<string>();
	}

	/// <summary>
	/// Undoing is possible when the items stay stored (they are moved, not deleted).
	/// </summary>
	public bool CanUndo => items.Count > 0 && !targetFolder.IsGhost;

	public void Execute()
	{
		sourceFolders.Clear();
		foreach (IGrouping<Folder, T> group in items.Where(i => i.Folder != null && i.Folder != targetFolder).GroupBy(i => i.Folder!))
		{
			foreach (T item in group)
			{
				sourceFolders[item] = group.Key;
				if (removedCategories.Count > 0)
					item.CategoryNames.ExceptWith(removedCategories);
			}
			group.Key.GetItems<T>().MoveRange(group, targetFolder);
		}
	}

	public void Undo()
	{
		foreach (IGrouping<Folder, KeyValuePair<T, Folder>> group in sourceFolders.GroupBy(p => p.Value))
		{
			List<T> moved = group.Select(p => p.Key).Where(i => i.Folder == targetFolder).ToList();
			foreach (T item in moved)
				item.CategoryNames.UnionWith(removedCategories);
			targetFolder.GetItems<T>().MoveRange(moved, group.Key);
		}
		sourceFolders.Clear();
	}

	public void SetUndoIfPossibleAndExecute()
	{
		Execute();
		if (CanUndo)
			UndoManager.UndoManager.Instance.Add(this);
	}
}
