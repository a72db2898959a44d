namespace MailClient.UI.Forms;

/// <summary>
/// The application's borderless form.
/// </summary>
public class BorderlessBaseForm : MailClient.Common.UI.Forms.BorderlessForm
{
}
