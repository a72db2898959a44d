namespace MailClient.UI;

public class FormIMChangeStatusMessage : System.Windows.Forms.Form
{
}
