// Stand-in for macOS Foundation's NSMutableUrlRequest: an NSUrlRequest that can be changed.
namespace Foundation;

public class NSMutableUrlRequest : NSUrlRequest
{
	public NSMutableUrlRequest(NSUrl url)
		: base(url)
	{
	}

	internal NSMutableUrlRequest(NSUrlRequest other)
		: base(other)
	{
	}
}
