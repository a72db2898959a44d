namespace MailClient.UI.Controls.Folders;

public class controlFolders : System.Windows.Forms.Control
{
}
