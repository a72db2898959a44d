namespace MailClient.UI.Controls.MainViewControls;

public class MainViewControlEventArgs : EventArgs
{
}
