namespace MailClient.UI.Forms;

public class formDateTimeSelect : System.Windows.Forms.Form
{
}
