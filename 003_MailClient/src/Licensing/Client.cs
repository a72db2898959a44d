namespace MailClient.Licensing;

public static class Client
{
}
