namespace MailClient.Security;

public interface IMasterPasswordManager
{
}
