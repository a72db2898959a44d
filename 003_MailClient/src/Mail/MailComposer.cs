namespace MailClient.Mail;

public class MailComposer
{
	public class MimePart
	{
	}
}
