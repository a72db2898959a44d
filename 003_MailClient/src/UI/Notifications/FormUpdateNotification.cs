using MailClient.Updates;

namespace MailClient.UI.Notifications;

/// <summary>
/// Tells that a new version is available: update now, show what is new, or not now. Each answer
/// carries the update the notification is about.
/// </summary>
public class FormUpdateNotification : FormButtonNotification
{
	public event EventHandler<UpdateInfoEventArgs> YesClicked;

	public event EventHandler<UpdateInfoEventArgs> NoClicked;

	public event EventHandler<UpdateInfoEventArgs> MoreInfoClicked;

	public FormUpdateNotification()
	{
		AddButton(MailClient.Resources.UI.Notifications.Later, (s, e) => NoClicked?.Invoke(this, CreateEventArgs()));
		AddButton(MailClient.Resources.UI.Notifications.MoreInfo, (s, e) => MoreInfoClicked?.Invoke(this, CreateEventArgs()));
		AddButton(MailClient.Resources.UI.Notifications.UpdateNow, (s, e) => YesClicked?.Invoke(this, CreateEventArgs()));
	}

	protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.Updates;

	/// <summary>The update shown, or null.</summary>
	public UpdateInfo CurrentUpdateInfo => CurrentNotification?.Item as UpdateInfo;

	private UpdateInfoEventArgs CreateEventArgs() => new UpdateInfoEventArgs(CurrentUpdateInfo);

	protected override void OnDisplayedNotificationChanged(EventArgs e)
	{
		if (CurrentNotification == null)
			return;

		Title = MailClient.Resources.UI.Notifications.UpdateTitle;
		var info = CurrentUpdateInfo;
		Content = info != null ? string.Format(MailClient.Resources.UI.Notifications.UpdateMessage, info.Version) : string.Empty;

		base.OnDisplayedNotificationChanged(e);
	}
}
