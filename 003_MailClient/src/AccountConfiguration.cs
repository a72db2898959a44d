namespace MailClient;

public class AccountConfiguration
{
}
