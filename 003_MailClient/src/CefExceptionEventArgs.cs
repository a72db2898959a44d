namespace MailClient;

public class CefExceptionEventArgs : EventArgs
{
}
