// Stand-in for macOS Foundation's NSCachedUrlResponse: a cached response and its data.
namespace Foundation;

public class NSCachedUrlResponse : NSObject
{
	public NSCachedUrlResponse(NSUrlResponse response, NSData data)
	{
		Response = response;
		Data = data;
	}

	public NSUrlResponse Response { get; }

	public NSData Data { get; }
}
