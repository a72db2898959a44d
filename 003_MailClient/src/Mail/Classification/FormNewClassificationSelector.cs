namespace MailClient.Mail.Classification;

public class FormNewClassificationSelector : System.Windows.Forms.Form
{
}
