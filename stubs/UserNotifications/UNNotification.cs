// Stand-in for macOS UserNotifications' UNNotification: a delivered notification.
using Foundation;

namespace UserNotifications;

public class UNNotification : NSObject
{
	internal UNNotification(UNNotificationRequest request, DateTime date)
	{
		Request = request;
		Date = date;
	}

	public UNNotificationRequest Request { get; }

	/// <summary>
	/// Date is a DateTime here, not NSDate.
	/// </summary>
	public DateTime Date { get; }

	public override string ToString() => $"{Request.Identifier}: {Request.Content.Title}";
}
