namespace MailClient.UI.Controls.Folders;

public class FolderChangeEventArgs : EventArgs
{
}
