namespace MailClient;

public class AccountType
{
}
