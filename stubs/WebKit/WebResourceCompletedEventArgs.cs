// Stand-in for macOS WebKit's WebResourceCompletedEventArgs: a resource that finished loading.
using Foundation;

namespace WebKit;

public class WebResourceCompletedEventArgs : EventArgs
{
	public WebResourceCompletedEventArgs(NSObject identifier, WebDataSource dataSource)
	{
		Identifier = identifier;
		DataSource = dataSource;
	}

	public NSObject Identifier { get; }

	public WebDataSource DataSource { get; }
}
