// Stand-in for macOS WebKit (the macOS host that these machines lack).
namespace WebKit;

public enum WebKitEditableLinkBehavior
{
	OnlyLiveWithShiftKey,
}
