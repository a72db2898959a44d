namespace MailClient.Common.UI.Controls;

public class PictureBoxEx : System.Windows.Forms.PictureBox
{
}
