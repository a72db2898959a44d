namespace MailClient.Common.UI.Controls;

public class DoubleBufferPanel : System.Windows.Forms.Panel
{
}
