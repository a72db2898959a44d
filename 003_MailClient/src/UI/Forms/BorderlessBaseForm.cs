namespace MailClient.UI.Forms;

public class BorderlessBaseForm : MailClient.Common.UI.Forms.BorderlessForm
{
}
