namespace MailClient.Security;

public class SecurityManager
{
}
