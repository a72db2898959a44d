namespace MailClient;

public class DataFileAccount
{
}
