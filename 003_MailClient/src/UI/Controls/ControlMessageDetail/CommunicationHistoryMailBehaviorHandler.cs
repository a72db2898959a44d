using MailClient.Avatar;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Renders the headers of the mails shown in the communication history of a contact and handles
/// their clicks; they behave as the mails of the reading pane.
/// </summary>
internal class CommunicationHistoryMailBehaviorHandler : MailBehaviorHandler
{
	public CommunicationHistoryMailBehaviorHandler(ControlMessageDetail parentControl, DesktopAvatarManager avatarManager, MessageAvatarCache avatarCache)
		: base(parentControl, avatarManager, avatarCache)
	{
	}
}
