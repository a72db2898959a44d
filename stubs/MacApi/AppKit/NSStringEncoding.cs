// Stand-in for the MacApi bridge's NSStringEncoding: the text encodings of NSString.
namespace MacApi.AppKit;

public enum NSStringEncoding : ulong
{
	UTF8 = 4,
}
