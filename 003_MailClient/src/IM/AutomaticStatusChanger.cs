namespace MailClient.IM;

public class AutomaticStatusChanger
{
}
