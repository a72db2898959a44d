namespace MailClient.UI.Forms;

public class BorderlessBaseFormWithToolbar : MailClient.Common.UI.Forms.BorderlessFormWithToolbar
{
}
