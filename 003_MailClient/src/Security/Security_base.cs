namespace MailClient.Security;

public static class Security_base
{
}
