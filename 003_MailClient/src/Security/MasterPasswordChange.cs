namespace MailClient.Security;

public class MasterPasswordChange
{
}
