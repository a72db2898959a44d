namespace MailClient.Common.UI.Forms;

public class BorderlessFormWithToolbar : BorderlessForm
{
}
