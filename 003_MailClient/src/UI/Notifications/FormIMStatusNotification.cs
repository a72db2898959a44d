using System.Drawing;
using MailClient.IM;
using MailClient.UI.Forms.NotificationForms;

namespace MailClient.UI.Notifications;

/// <summary>
/// Tells that a chat contact changed their status ("... is online"), with the contact's picture.
/// One pop-up shows all status changes; clicking it opens a chat with the contact.
/// </summary>
public class FormIMStatusNotification : FormGenericNotification
{
	public FormIMStatusNotification()
	{
		HandCursorOverText = true;
	}

	protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.IMStatus;

	/// <summary>The status change shown, or null.</summary>
	public IMContactAndStatusEventArgs CurrentStatusChange => CurrentNotification?.Item as IMContactAndStatusEventArgs;

	protected override void OnDisplayedNotificationChanged(EventArgs e)
	{
		var info = CurrentStatusChange;
		if (info == null)
			return;

		Title = info.Contact?.Caption ?? info.ContactIM?.DisplayName ?? string.Empty;
		Content = string.Format(MailClient.Resources.UI.Forms.ContactIs, OnlineStatusLocalizer.Instance.GetLocalizedOnlineStatus(info.Status.Status));

		var size = new Size(ImageHeight, ImageHeight);
		using (var avatar = AvatarHelper.GetAvatarWithFallback(info.Contact, null, Program.AvatarManager))
			Image = avatar.GetRoundImage(size);

		base.OnDisplayedNotificationChanged(e);
	}
}
