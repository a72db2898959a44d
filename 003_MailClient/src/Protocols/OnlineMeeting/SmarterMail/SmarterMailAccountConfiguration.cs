namespace MailClient.Protocols.OnlineMeeting.SmarterMail;

public class SmarterMailAccountConfiguration
{
}
