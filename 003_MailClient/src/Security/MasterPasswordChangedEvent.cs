namespace MailClient.Security;

public class MasterPasswordChangedEvent
{
}
