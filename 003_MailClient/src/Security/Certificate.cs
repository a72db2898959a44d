namespace MailClient.Security;

public class Certificate
{
}
