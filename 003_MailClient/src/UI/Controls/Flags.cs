namespace MailClient.UI.Controls;

public enum Flags
{
	Private,
}
