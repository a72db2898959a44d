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

	protected FolderHistoryBase(int maxCount, FolderHistoryType type)
	{
		MaxCount = maxCount;
		Type = type;
	}

	/// <summary>How many folders the list keeps.</summary>
	public int MaxCount { get; }

	public FolderHistoryType Type { get; }
}
