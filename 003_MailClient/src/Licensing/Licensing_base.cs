namespace MailClient.Licensing;

public static class Licensing_base
{
}
