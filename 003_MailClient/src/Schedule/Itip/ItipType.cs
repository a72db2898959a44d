namespace MailClient.Schedule.Itip;

/// <summary>What a scheduling message says, by its iTIP method and content.</summary>
public enum ItipType
{
	Unsupported,
	Publish,
	Request,
	Reply,
	Add,
	Cancel,
	Refresh,
	Counter,
	Decline
}
