namespace MailClient.UI.Controls.Folders;

public class ControlFoldersBase : System.Windows.Forms.ContainerControl
{
}
