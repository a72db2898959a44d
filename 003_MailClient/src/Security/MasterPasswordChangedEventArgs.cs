namespace MailClient.Security;

public class MasterPasswordChangedEventArgs : EventArgs
{
}
