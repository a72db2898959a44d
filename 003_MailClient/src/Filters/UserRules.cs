namespace MailClient.Filters;

public class UserRules
{
}
