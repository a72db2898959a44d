namespace MailClient.UI;

public enum StandardScheduleClass
{
	Confidential,
	Default,
	None,
	Private,
	Public,
}
