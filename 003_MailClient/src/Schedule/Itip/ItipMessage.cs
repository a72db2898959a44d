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

	/// <summary>The context (store, user, flags) the message was processed in; responses to it are sent in the same one.</summary>
	public ItipContext? Context { get; set; }

	/// <summary>The scheduling account of the calendar the message was processed against; null when it has none.</summary>
	public MailClient.Accounts.ISchedulingAccount? GetSchedulingAccountForItip() => Context?.Store.Folder.Account as MailClient.Accounts.ISchedulingAccount;

	/// <summary>
	/// The item in the user's calendar that a proposal of a new time is about: the matching object of the
	/// message's items, else looked up by UID in the store the message was processed against.
	/// </summary>
	public System.Threading.Tasks.Task<IScheduleObject?> FindMatchingObjectForProposal() => System.Threading.Tasks.Task.Run(() =>
		Items.Select(i => i.MatchingObject).FirstOrDefault(o => o != null)
		?? (Context != null ? ItipProcessor.FindInStore(Context.Store, Uid) : null));
}
