namespace MailClient.Accounts.OnlineMeeting;

/// <summary>What scheduling an instant meeting gave: the meeting's address, or why there is none.</summary>
public class InstantMeetingResult
{
	public InstantMeetingResult(Uri? uri, string? errorMessage)
	{
		Uri = uri;
		ErrorMessage = errorMessage;
	}

	/// <summary>The address to join the meeting at, or null.</summary>
	public Uri? Uri { get; }

	/// <summary>Why no meeting was made, or null.</summary>
	public string? ErrorMessage { get; }
}
