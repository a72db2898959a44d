namespace MailClient.Security;

public class PeriodicTimer
{
}
