namespace MailClient.Contact;

public class FormSelectIMContact : System.Windows.Forms.Form
{
}
