namespace MailClient.Mail;

/// <summary>A list of message ids, as in the In-Reply-To and References fields.</summary>
public class MessageIdCollection : List<MessageId>
{
	public MessageIdCollection()
	{
	}

	public MessageIdCollection(MessageId id)
	{
		Add(id);
	}

	public MessageIdCollection(IEnumerable<MessageId> ids)
		: base(ids)
	{
	}

	/// <summary>Reads the ids of a header value such as <c>&lt;a@b&gt; &lt;c@d&gt;</c>.</summary>
	public static MessageIdCollection FromEncodedString(string? value)
	{
		var ids = new MessageIdCollection();
		if (!string.IsNullOrEmpty(value))
		{
			foreach (var id in MimeKit.Utils.MimeUtils.EnumerateReferences(value))
				ids.Add(new MessageId(id));
		}
		return ids;
	}

	public string ToEncodedString() => string.Join(" ", this.Select(id => id.ToEncodedString()));
}
