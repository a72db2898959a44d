namespace MailClient.Storage.Application.Contact;

public class ControlContactPlainTextBox : System.Windows.Forms.TextBox
{
}
