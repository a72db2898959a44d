namespace MailClient.Storage.Application.Event;

public class FormEventPrintPreview : System.Windows.Forms.Form
{
}
