using MailClient.Utils;

namespace MailClient.UI.Notifications;

/// <summary>
/// Asks the user whether anonymous usage data may be sent: Yes or No.
/// </summary>
public class FormTelemetryNotification : FormButtonNotification
{
	public event EventHandler YesClicked;

	public event EventHandler NoClicked;

	public FormTelemetryNotification()
	{
		// Added from the right: the positive answer comes first when read from the left.
		AddButton(MailClient.Resources.UI.Notifications.No, (s, e) => NoClicked?.Invoke(this, e));
		AddButton(MailClient.Resources.UI.Notifications.Yes, (s, e) => YesClicked?.Invoke(this, e));
	}

	protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.Telemetry;

	protected override void OnDisplayedNotificationChanged(EventArgs e)
	{
		if (CurrentNotification == null)
			return;

		Title = MailClient.Resources.UI.Notifications.TelemetryTitle;
		Content = string.Format(MailClient.Resources.UI.Notifications.TelemetryMessage, BrandingUtils.BrandName);

		base.OnDisplayedNotificationChanged(e);
	}
}
