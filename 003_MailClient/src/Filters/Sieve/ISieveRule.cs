namespace MailClient.Filters.Sieve;

public interface ISieveRule
{
}
