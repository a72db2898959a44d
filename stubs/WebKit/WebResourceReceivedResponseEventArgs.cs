// Stand-in for macOS WebKit's WebResourceReceivedResponseEventArgs: the response received for a resource.
using Foundation;

namespace WebKit;

public class WebResourceReceivedResponseEventArgs : EventArgs
{
	public WebResourceReceivedResponseEventArgs(NSObject identifier, NSUrlResponse responseReceived, WebDataSource dataSource)
	{
		Identifier = identifier;
		ResponseReceived = responseReceived;
		DataSource = dataSource;
	}

	public NSObject Identifier { get; }

	public NSUrlResponse ResponseReceived { get; }

	public WebDataSource DataSource { get; }
}
