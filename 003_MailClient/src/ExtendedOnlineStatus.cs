namespace MailClient;

public class ExtendedOnlineStatus
{
}
