namespace MailClient;

public class FormPrintPreviewBase : System.Windows.Forms.Form
{
}
