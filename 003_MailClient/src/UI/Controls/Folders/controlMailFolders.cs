namespace MailClient.UI.Controls.Folders;

public class controlMailFolders : System.Windows.Forms.Control
{
}
