namespace MailClient.Filters.Sieve;

public class ZaltaVexSieveServerRule
{
}
