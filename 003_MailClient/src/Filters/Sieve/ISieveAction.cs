namespace MailClient.Filters.Sieve;

public interface ISieveAction
{
}
