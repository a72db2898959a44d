namespace MailClient.UI.Controls.tplItems;

public class controlItemList : System.Windows.Forms.Control
{
}
