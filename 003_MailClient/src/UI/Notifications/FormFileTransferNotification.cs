using System.Drawing;

namespace MailClient.UI.Notifications;

/// <summary>
/// Tells that someone offers a file over chat, with Accept and Decline. One pop-up collects the
/// offers of one sender. Clicking the text opens the transfer window instead.
/// </summary>
public class FormFileTransferNotification : FormButtonNotification
{
	public event EventHandler AcceptIncomingFile;

	public event EventHandler DeclineIncomingFile;

	public FormFileTransferNotification()
	{
		AddButton(MailClient.Resources.UI.Notifications.Decline, (s, e) => DeclineIncomingFile?.Invoke(this, e));
		AddButton(MailClient.Resources.UI.Notifications.Accept, (s, e) => AcceptIncomingFile?.Invoke(this, e));
		HandCursorOverText = true;
	}

	protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.IncomingFile;

	/// <summary>The offer shown, or null.</summary>
	public FileTransferInfo CurrentFileTransfer => CurrentNotification?.Item as FileTransferInfo;

	protected override void OnDisplayedNotificationChanged(EventArgs e)
	{
		var info = CurrentFileTransfer;
		if (info == null)
			return;

		Title = string.IsNullOrEmpty(info.From?.DisplayName) ? info.From?.Uin ?? string.Empty : info.From.DisplayName;
		Content = MailClient.Resources.UI.Notifications.IncomingFile + "\r\n" + (info.FileName ?? string.Empty);
		if (!string.IsNullOrEmpty(info.Description))
			Content += "\r\n" + info.Description;
		Image = MultiResImageResources.FileTransfer.GetSuitableImageForSize(new Size(ImageHeight, ImageHeight));

		base.OnDisplayedNotificationChanged(e);
	}
}
