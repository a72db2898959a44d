namespace MailClient.Protocols.Exchange;

/// <summary>A public folder of an Exchange server, as the server lists it.</summary>
public class ExchangePublicFolder
{
	public ExchangePublicFolder(string id, string displayName, bool hasChildren, bool isSubscribedTo)
	{
		Id = id;
		DisplayName = displayName;
		HasChildren = hasChildren;
		IsSubscribedTo = isSubscribedTo;
	}

	/// <summary>The server's id of the folder.</summary>
	public string Id { get; }

	public string DisplayName { get; }

	public bool HasChildren { get; }

	/// <summary>Whether the account keeps the folder among its folders.</summary>
	public bool IsSubscribedTo { get; internal set; }
}
