namespace MailClient.Storage.Application;

/// <summary>
/// The stored record of a folder: its id, unique id (a server's id or URL) and named properties.
/// </summary>
public class FolderData
{
	public long Oid { get; internal set; }

	public string? UniqueId { get; set; }

	public Dictionary<string, object?> Properties { get; } = new Dictionary<string, object?>();
}
