namespace MailClient.Common.UI.Forms;

public class MenuUpdateEventArgs : EventArgs
{
}
