namespace MailClient.Common.UI;

public enum MoveOutFromSpamCommand
{
	MoveToInboxType,
}
