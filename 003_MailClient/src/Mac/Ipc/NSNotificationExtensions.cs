using Foundation;
using MailClient.Interop.MailClientApplication;

namespace MailClient.Mac.Ipc;

public static class NSNotificationExtensions
{
	/// <summary>The part of the main window the notification names under the key (its name or number); Mail when it names none.</summary>
	public static UIElement GetUIElement(this NSNotification notification, string key)
	{
		string? value = notification.GetString(key);
		return !string.IsNullOrEmpty(value) && Enum.TryParse(value, true, out UIElement element) ? element : UIElement.Mail;
	}
}
