/*
 * Pop-up asking whether to switch to the touch layout. The constructor adds three buttons whose
 * clicks raise PostponeClicked, NoClicked or YesClicked with this form as sender. Each shown
 * notification gets a fixed title and message before the base class updates the display.
 */
namespace MailClient.UI.Notifications;

/// <summary>
/// Offers to turn on the layout for touch input: Yes, No, or ask again later.
/// </summary>
public class FormTouchNotification : FormButtonNotification
{
	public event EventHandler YesClicked;

	public event EventHandler NoClicked;

	public event EventHandler PostponeClicked;

	public FormTouchNotification()
	{
		AddButton(MailClient.Resources.UI.Notifications.Postpone, (s, e) => PostponeClicked?.Invoke(this, e));
		AddButton(MailClient.Resources.UI.Notifications.No, (s, e) => NoClicked?.Invoke(this, e));
		AddButton(MailClient.Resources.UI.Notifications.Yes, (s, e) => YesClicked?.Invoke(this, e));
	}

	protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.TouchInput;

	protected override void OnDisplayedNotificationChanged(EventArgs e)
	{
		// When no notification is current, nothing is set and the base call is skipped too.
		if (CurrentNotification == null)
			return;

		Title = MailClient.Resources.UI.Notifications.TouchInput;
		Content = MailClient.Resources.UI.Notifications.TouchMessage;

		base.OnDisplayedNotificationChanged(e);
	}
}
