namespace MailClient.UI.Forms.PrintingForms;

public class PreviewControl
{
}
