namespace MailClient.Licensing.Restrictions;

public class AccountCountRestriction
{
}
