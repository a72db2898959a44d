namespace MailClient.Common.UI.Controls.ControlLinkLabel;

/// <summary>
/// Link label used as the embedded action of the address fields (e.g. "Cc/Bcc").
/// </summary>
public class ControlLinkLabel : System.Windows.Forms.LinkLabel
{
}
