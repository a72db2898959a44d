namespace MailClient.UI.Forms;

public enum DaysOfWeek
{
	Friday,
	Monday,
	None,
	Saturday,
	Sunday,
	Thursday,
	Tuesday,
	Wednesday,
}
