namespace MailClient.Accounts;

public enum GUIStatus
{
	Instance,
}
