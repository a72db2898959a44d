namespace MailClient.Common.UI.Forms.BorderlessForm;

public class WindowStateChangingEventArgs : System.ComponentModel.CancelEventArgs
{
}
