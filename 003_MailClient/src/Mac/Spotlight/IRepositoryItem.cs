namespace MailClient.Mac.Spotlight;

/// <summary>A row of a repository, known by its key.</summary>
public interface IRepositoryItem
{
	ulong Oid { get; }
}
