namespace MailClient.Schedule.OnlineMeeting;

/// <summary>What an online meeting is asked to have when it is created.</summary>
public class OnlineMeetingOptions
{
	public OnlineMeetingProperties OnlineMeetingProperties { get; set; }

	/// <summary>The password the user chose, for a meeting with <see cref="Schedule.OnlineMeeting.OnlineMeetingProperties.RequiresCustomPassword"/>.</summary>
	public string? RequestedPassword { get; set; }
}
