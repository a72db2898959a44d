namespace MailClient.Settings;

/// <summary>How the subject of a reply or forward is prefixed.</summary>
public enum SubjectStyleOptions
{
	/// <summary>"Re:" / "Fwd:" once, however often the message was replied to.</summary>
	Standard,

	/// <summary>The prefix is added again on every reply ("Re: Re:").</summary>
	Repeated,

	/// <summary>The prefixes of the user's language.</summary>
	Localized,
}
