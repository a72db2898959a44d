namespace MailClient.Filters.Sieve;

/// <summary>Changes the message's IMAP flags (Sieve setflag, addflag, removeflag).</summary>
public sealed class FlagAction : ISieveAction
{
	public FlagAction(string command, IReadOnlyList<string> flags)
	{
		Command = command;
		Flags = flags;
	}

	/// <summary>setflag, addflag or removeflag.</summary>
	public string Command { get; }

	/// <summary>The flags, as IMAP names them (\Seen, \Flagged...).</summary>
	public IReadOnlyList<string> Flags { get; }
}
