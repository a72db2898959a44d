namespace MailClient.Security;

public static class AESEncryptor
{
}
