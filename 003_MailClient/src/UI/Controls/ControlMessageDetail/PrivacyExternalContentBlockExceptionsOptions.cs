namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// When remote content of mails is shown although it is blocked (combinable).
/// </summary>
[Flags]
public enum PrivacyExternalContentBlockExceptionsOptions
{
	None = 0,
	AllowFromContact = 1,
	AllowFromWhiteListed = 2,
	MailTracking = 4,
	ShowTrackers = 8,
}
