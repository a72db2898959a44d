namespace MailClient.Licensing.Restrictions;

public class RestrictionSource
{
}
