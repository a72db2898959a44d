namespace MailClient.UI.Forms;

public class NeedInvertedImageTintEventArgs : EventArgs
{
}
