namespace MailClient.UI;

public class FormInsertVariable : System.Windows.Forms.Form
{
}
