namespace MailClient.Mac.Spotlight;

public class RepositoryItem : IRepositoryItem
{
	public RepositoryItem(ulong oid)
	{
		Oid = oid;
	}

	public ulong Oid { get; }
}
