namespace MailClient.Common.UI;

public enum MoveToSpamCommand
{
	MoveToSpamType,
}
