/*
 * Toolbar button that shows the send-message image set.
 */
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Controls.Chat
{
	public class ControlToolStripButtonSendMessage : ControlToolStripButton
	{
		public ControlToolStripButtonSendMessage()
		{
			ImageList = global::MailClient.MultiResImageResources.Send;
		}
	}
}
