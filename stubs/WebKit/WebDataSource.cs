// Stand-in for macOS WebKit's WebDataSource: what a frame loaded: the request, the response and the data.
using Foundation;

namespace WebKit;

public class WebDataSource : NSObject
{
	internal WebDataSource(WebFrame frame, NSUrlRequest request)
	{
		WebFrame = frame;
		Request = request;
	}

	public WebFrame WebFrame { get; }

	[Export("request")]
	public NSUrlRequest Request { get; internal set; }

	public NSUrlResponse? Response { get; internal set; }

	public NSData? Data { get; internal set; }

	/// <summary>
	/// What the frame was given (HTML or data), when it was given that rather than a URL.
	/// </summary>
	internal WebView.GivenContent? Content { get; set; }
}
