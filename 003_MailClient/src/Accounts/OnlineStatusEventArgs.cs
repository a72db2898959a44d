namespace MailClient.Accounts;

public class OnlineStatusEventArgs : EventArgs
{
}
