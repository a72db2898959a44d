namespace MailClient.Common.UI.Controls.ControlLinkLabel;

/// <summary>
/// Link label used as the embedded action of the address fields (e.g. "Cc/Bcc").
/// </summary>
public class ControlLinkLabel : System.Windows.Forms.LinkLabel
{
	/// <summary>
	/// Raised when the link is clicked, with the link and the mouse button.
	/// </summary>
	public new event EventHandler<ControlLinkClickedEventArgs>? LinkClicked;

	protected override void OnLinkClicked(System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		base.OnLinkClicked(e);
		LinkClicked?.Invoke(this, new ControlLinkClickedEventArgs(e.Link, e.Button));
	}
}
