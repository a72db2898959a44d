namespace MailClient.Accounts;

public class Deserializer
{
}
