namespace MailClient.UI.Wizard;

public class PageEventArgs : System.ComponentModel.CancelEventArgs
{
}
