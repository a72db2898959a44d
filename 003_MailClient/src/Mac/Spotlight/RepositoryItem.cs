namespace MailClient.Mac.Spotlight;

/// <summary>A row of a repository, known by its key; each kind of row says how it is copied.</summary>
public abstract class RepositoryItem : IRepositoryItem
{
	protected RepositoryItem(ulong oid)
	{
		Oid = oid;
	}

	public ulong Oid { get; }

	/// <summary>A copy of the row's values, to be stored as a new row.</summary>
	public abstract IRepositoryItem Copy();
}
