namespace MailClient.Common.UI.Controls.ControlLinkLabel;

/// <summary>
/// Data of a click on a <see cref="ControlLinkLabel"/>: the link that was clicked and the mouse button.
/// </summary>
public class ControlLinkClickedEventArgs : EventArgs
{
	public ControlLinkClickedEventArgs(System.Windows.Forms.LinkLabel.Link? link, System.Windows.Forms.MouseButtons button)
	{
		Link = link;
		Button = button;
	}

	public System.Windows.Forms.LinkLabel.Link? Link { get; }

	public System.Windows.Forms.MouseButtons Button { get; }
}
