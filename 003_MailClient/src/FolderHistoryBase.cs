namespace MailClient;

/// <summary>A list of the folders used last for one kind of action, newest first.</summary>
public abstract class FolderHistoryBase
{
	/// <summary>The action the folders were used for.</summary>
	public enum FolderHistoryType
	{
		Move,
		Copy,
	}

	private readonly Dictionary<string, List<string>> folderIds = new();

	protected FolderHistoryBase(int maxCount, FolderHistoryType type)
	{
		MaxCount = maxCount;
		Type = type;
	}

	/// <summary>How many folders the list keeps.</summary>
	public int MaxCount { get; }

	public FolderHistoryType Type { get; }

	/// <summary>
	/// The ids of the folders used last for items of <paramref name="kind"/>, newest first.
	/// </summary>
	protected IReadOnlyList<string> GetFolderIds(string kind)
	{
		lock (folderIds)
		{
			if (!folderIds.TryGetValue(kind, out var ids))
			{
				ids = Load(kind).Take(MaxCount).ToList();
				folderIds[kind] = ids;
			}
			return ids.ToList();
		}
	}

	/// <summary>
	/// Puts the folder id first in the list of <paramref name="kind"/> (it is moved there when it is
	/// in the list already) and drops the oldest beyond <see cref="MaxCount"/>.
	/// </summary>
	protected void AddOrMoveToTop(string kind, string folderId)
	{
		List<string> ids;
		lock (folderIds)
		{
			ids = GetFolderIds(kind).ToList();
			ids.Remove(folderId);
			ids.Insert(0, folderId);
			if (ids.Count > MaxCount)
				ids.RemoveRange(MaxCount, ids.Count - MaxCount);
			folderIds[kind] = ids;
		}
		Save(kind, ids);
	}

	/// <summary>Removes a folder id that no longer leads to a folder.</summary>
	protected void Remove(string kind, string folderId)
	{
		List<string> ids;
		lock (folderIds)
		{
			ids = GetFolderIds(kind).ToList();
			if (!ids.Remove(folderId))
				return;
			folderIds[kind] = ids;
		}
		Save(kind, ids);
	}

	/// <summary>Reads the stored list of <paramref name="kind"/>.</summary>
	protected abstract IEnumerable<string> Load(string kind);

	/// <summary>Stores the list of <paramref name="kind"/>.</summary>
	protected abstract void Save(string kind, IReadOnlyList<string> ids);
}
