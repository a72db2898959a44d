namespace MailClient.IM;

public class IMContactAndStatusEventArgs : EventArgs
{
}
