namespace MailClient.UI.Forms;

public class ToolBarEditContextMenuOpeningEventArgs : EventArgs
{
}
