namespace MailClient.Schedule.Itip;

/// <summary>A scheduling message about one event or task (one UID): what it says and the objects it holds.</summary>
public class ItipMessage
{
	public ItipMessage(ItipType type, string uid, IEnumerable<ItipMessageItem>? items = null)
	{
		Type = type;
		Uid = uid;
		Items = new List<ItipMessageItem>(items ?? Enumerable.Empty<ItipMessageItem>());
	}

	/// <summary>The result for a calendar this application cannot process (neither events nor tasks).</summary>
	public static ItipMessage UnsupportedMessageResult => new(ItipType.Unsupported, string.Empty);

	public ItipType Type { get; }

	/// <summary>The UID of the event or task.</summary>
	public string Uid { get; }

	public ItipMessageFlags Flags { get; set; }

	public IList<ItipMessageItem> Items { get; }
}
