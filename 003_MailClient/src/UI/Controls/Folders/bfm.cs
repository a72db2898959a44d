namespace MailClient.UI.Controls.Folders;

public struct bfm
{
}
