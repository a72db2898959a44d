namespace MailClient.UI.Controls.Folders;

public class GlobalFolders
{
}
