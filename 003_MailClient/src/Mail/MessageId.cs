namespace MailClient.Mail;

/// <summary>A Message-ID (without the angle brackets).</summary>
public sealed class MessageId : IEquatable<MessageId>
{
	/// <summary>A new unique id.</summary>
	public MessageId()
		: this(GenerateNewId())
	{
	}

	public MessageId(string id)
	{
		Id = (id ?? string.Empty).Trim().TrimStart('<').TrimEnd('>');
	}

	/// <summary>A new unique id in the domain of the sender's address.</summary>
	public MessageId(MailAddress? sender)
		: this(GenerateNewId(sender?.Address))
	{
	}

	public string Id { get; }

	/// <summary>A new unique id.</summary>
	public static MessageId Random => new();

	/// <summary>A new unique id text (local part and domain), e.g. for Content-IDs.</summary>
	public static string GenerateNewId() => GenerateNewId(null);

	private static string GenerateNewId(string? address)
	{
		int at = address?.LastIndexOf('@') ?? -1;
		string domain = at >= 0 && at + 1 < address!.Length ? address.Substring(at + 1) : "mailclient.local";
		return Guid.NewGuid().ToString("N") + "@" + domain;
	}

	/// <summary>Reads an id as written in a header, with or without angle brackets.</summary>
	public static MessageId FromEncodedString(string value) => new(value);

	/// <summary>The id as written in a header: &lt;id&gt;.</summary>
	public string ToEncodedString() => "<" + Id + ">";

	public bool Equals(MessageId? other) => other is not null && string.Equals(Id, other.Id, StringComparison.Ordinal);

	public override bool Equals(object? obj) => Equals(obj as MessageId);

	public override int GetHashCode() => Id.GetHashCode();

	public override string ToString() => ToEncodedString();
}
