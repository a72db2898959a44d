namespace MailClient.UI.Controls.ControlMessageDetail;

public enum PrivacyExternalContentBlockExceptionsOptions
{
	AllowFromContact,
	AllowFromWhiteListed,
	MailTracking,
	ShowTrackers,
}
