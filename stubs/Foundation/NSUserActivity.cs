// Stand-in for macOS Foundation's NSUserActivity: an activity the user can continue (e.g. from a search result).
namespace Foundation;

public class NSUserActivity : NSObject
{
	public NSUserActivity(string activityType)
	{
		ActivityType = activityType;
	}

	public string ActivityType { get; }

	public NSDictionary? UserInfo { get; set; }
}
