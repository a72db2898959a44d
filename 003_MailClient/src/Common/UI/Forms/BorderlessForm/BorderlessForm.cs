namespace MailClient.Common.UI.Forms.BorderlessForm;

public class BorderlessForm : System.Windows.Forms.Form
{
}
