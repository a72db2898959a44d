// Stand-in for macOS UserNotifications' UNUserNotificationCenter: the application's notification
// center. The host has no system notification center, so the application is never authorized; the
// center keeps the categories and requests it is given and, when a request's trigger fires, tells
// its delegate that the notification is being presented.
using Foundation;

namespace UserNotifications;

public class UNUserNotificationCenter : NSObject
{
	private readonly List<UNNotificationRequest> requests = new List<UNNotificationRequest>();

	private UNUserNotificationCenter()
	{
	}

	public static UNUserNotificationCenter Current { get; } = new UNUserNotificationCenter();

	public UNUserNotificationCenterDelegate? Delegate { get; set; }

	public NSSet<UNNotificationCategory> Categories { get; private set; } = new NSSet<UNNotificationCategory>();

	public UNNotificationRequest[] PendingNotificationRequests
	{
		get
		{
			lock (requests)
			{
				return requests.ToArray();
			}
		}
	}

	public void SetNotificationCategories(NSSet<UNNotificationCategory> categories) => Categories = categories;

	public void GetNotificationSettings(Action<UNNotificationSettings> completionHandler)
	{
		ThreadPool.QueueUserWorkItem(_ => completionHandler(new UNNotificationSettings(UNAuthorizationStatus.Denied)));
	}

	/// <summary>
	/// Replies that the application is not authorized.
	/// </summary>
	public void RequestAuthorization(UNAuthorizationOptions options, Action<bool, NSError?> completionHandler)
	{
		ThreadPool.QueueUserWorkItem(_ => completionHandler(false, null));
	}

	/// <summary>
	/// Keeps the request until its trigger fires, then presents it to the delegate.
	/// </summary>
	public void AddNotificationRequest(UNNotificationRequest request, Action<NSError?> completionHandler)
	{
		lock (requests)
		{
			requests.RemoveAll(r => r.Identifier == request.Identifier);
			requests.Add(request);
		}
		completionHandler?.Invoke(null);
		var delay = TimeSpan.FromSeconds(Math.Max(0, request.Trigger?.TimeInterval ?? 0));
		Timer? timer = null;
		timer = new Timer(_ =>
		{
			timer?.Dispose();
			lock (requests)
			{
				if (!requests.Remove(request))
				{
					return;
				}
			}
			Delegate?.WillPresentNotification(this, new UNNotification(request, DateTime.Now), options => { });
		}, null, delay, Timeout.InfiniteTimeSpan);
	}
}
