// Stand-in for macOS WebKit's WebKitEditableLinkBehavior: when links in editable content are followed.
namespace WebKit;

public enum WebKitEditableLinkBehavior
{
	Default = 0,
	AlwaysLive = 1,
	OnlyLiveWithShiftKey = 2,
	LiveWhenNotFocused = 3,
	NeverLive = 4,
}
