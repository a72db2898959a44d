namespace MailClient.Storage.Application.Contact;

public class FormAddContactToRoster : System.Windows.Forms.Form
{
}
