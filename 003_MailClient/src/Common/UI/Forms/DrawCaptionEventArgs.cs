namespace MailClient.Common.UI.Forms;

public class DrawCaptionEventArgs : EventArgs
{
}
