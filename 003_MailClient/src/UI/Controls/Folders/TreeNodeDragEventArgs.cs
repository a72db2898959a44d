namespace MailClient.UI.Controls.Folders;

public class TreeNodeDragEventArgs : EventArgs
{
}
