// Stand-in for macOS Foundation's NSUserNotificationActivationType: how the user activated a notification.
namespace Foundation;

public enum NSUserNotificationActivationType : long
{
	None = 0,
	ContentsClicked = 1,
	ActionButtonClicked = 2,
	Replied = 3,
	AdditionalActionClicked = 4,
}
