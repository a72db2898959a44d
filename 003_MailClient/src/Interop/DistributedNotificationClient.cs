using Foundation;

namespace MailClient.Interop;

/// <summary>
/// Talks to a running instance of the program through the distributed notification center, as
/// its notification receiver expects: the command is the notification's name, the object is the
/// receiver's key (the bundle identifier), and the user info names the database location, the key
/// the answers come back to, and the command's arguments.
/// </summary>
internal sealed class DistributedNotificationClient
{
	private static readonly TimeSpan AnswerTimeout = TimeSpan.FromSeconds(3);

	private readonly string receiver;
	private readonly string dbLocation;
	private readonly string clientKey = "client." + Guid.NewGuid().ToString("N");

	public DistributedNotificationClient(string receiver, string dbLocation)
	{
		this.receiver = receiver;
		this.dbLocation = dbLocation;
	}

	/// <summary>The key the receiver of the main program listens at.</summary>
	public static string MainReceiver => NSBundle.MainBundle.BundleIdentifier ?? "MailClient";

	/// <summary>Posts a command (arguments as key and value pairs).</summary>
	public void Post(string command, params (string key, NSObject value)[] arguments)
	{
		NSDistributedNotificationCenter.DefaultCenter.PostNotificationName(command, receiver, UserInfo(arguments), true);
	}

	/// <summary>Posts a command and waits for the answer that comes back to this client (a notification of another name than the receipt); null when none comes in time.</summary>
	public NSNotification? Request(string command, Func<NSNotification, bool> isAnswer, params (string key, NSObject value)[] arguments)
	{
		var center = NSDistributedNotificationCenter.DefaultCenter;
		NSNotification? answer = null;
		using var answered = new ManualResetEventSlim(false);
		var observer = center.AddObserver(null, n =>
		{
			if (n.Name != "Receipt" && isAnswer(n))
			{
				answer = n;
				answered.Set();
			}
		}, new NSString(clientKey));
		try
		{
			center.PostNotificationName(command, receiver, UserInfo(arguments), true);
			answered.Wait(AnswerTimeout);
			return answer;
		}
		finally
		{
			center.RemoveObserver(observer);
		}
	}

	private NSMutableDictionary UserInfo((string key, NSObject value)[] arguments)
	{
		var userInfo = new NSMutableDictionary();
		userInfo["dbLocation"] = new NSString(dbLocation);
		userInfo["receiverKey"] = new NSString(clientKey);
		userInfo["messageId"] = new NSString(Guid.NewGuid().ToString());
		foreach (var (key, value) in arguments)
			userInfo[key] = value;
		return userInfo;
	}
}
