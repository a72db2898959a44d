using System.Windows.Forms;
using MailClient.UI.Notifications;

namespace MailClient;

/// <summary>
/// Watches the input for touch (touch and gesture messages); at the first touch it offers the touch
/// layout through a notification, unless the user answered or put off that offer already.
/// </summary>
public class TouchGestureFilter : IMessageFilter
{
	private const int WM_GESTURE = 0x0119;
	private const int WM_TOUCH = 0x0240;

	private bool offered;

	public bool PreFilterMessage(ref Message m)
	{
		if (!offered && (m.Msg == WM_GESTURE || m.Msg == WM_TOUCH) && TouchNotificationHandler.AllowTouchNotification)
		{
			offered = true;
			Notifier.Instance.AddNotification(this);
		}
		return false;
	}
}
