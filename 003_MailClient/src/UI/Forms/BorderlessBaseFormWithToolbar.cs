namespace MailClient.UI.Forms;

/// <summary>
/// The application's borderless form with the tool bar under the caption.
/// </summary>
public class BorderlessBaseFormWithToolbar : MailClient.Common.UI.Forms.BorderlessFormWithToolbar
{
}
