namespace MailClient.UI.Notifications;

/// <summary>
/// A pop-up with a title and a text only; whoever creates it sets both. It hides by itself like
/// any other notification.
/// </summary>
public class FormTextNotification : MailClient.UI.Forms.NotificationForms.FormGenericNotification
{
	private string formNotificationDisplayName = string.Empty;

	/// <summary>The name of the kind of notification, offered in the pop-up's settings menu.</summary>
	public string FormNotificationDisplayName
	{
		get => formNotificationDisplayName;
		set => formNotificationDisplayName = value ?? string.Empty;
	}

	protected override string NotificationDisplayName => formNotificationDisplayName;
}
