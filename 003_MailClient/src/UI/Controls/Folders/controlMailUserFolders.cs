namespace MailClient.UI.Controls.Folders;

public class controlMailUserFolders : System.Windows.Forms.Control
{
}
