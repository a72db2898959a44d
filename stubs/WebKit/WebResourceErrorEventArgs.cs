// Stand-in for macOS WebKit's WebResourceErrorEventArgs: a resource that failed to load.
using Foundation;

namespace WebKit;

public class WebResourceErrorEventArgs : EventArgs
{
	public WebResourceErrorEventArgs(NSObject identifier, NSError withError, WebDataSource dataSource)
	{
		Identifier = identifier;
		WithError = withError;
		DataSource = dataSource;
	}

	public NSObject Identifier { get; }

	public NSError WithError { get; }

	public WebDataSource DataSource { get; }
}
