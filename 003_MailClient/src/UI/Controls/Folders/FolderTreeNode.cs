namespace MailClient.UI.Controls.Folders;

public class FolderTreeNode
{
}
