namespace MailClient.Security;

public static class MasterPasswordProvider
{
}
