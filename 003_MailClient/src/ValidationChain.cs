namespace MailClient;

public static class ValidationChain
{
}
