namespace MailClient.Resources.UI.Schedule;

public enum Imip_base
{
	Accepted,
	Declined,
	Due,
	Organizer,
	OrganizerIsNotEmailAddress,
	OrganizerNotSpecified,
	Start,
}
