namespace MailClient.UI.Forms;

public class ShareWithFriendsLoadedEventArgs : EventArgs
{
}
