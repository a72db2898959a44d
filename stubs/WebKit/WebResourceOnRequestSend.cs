// Stand-in for macOS WebKit's WebResourceOnRequestSend: may change (or, with null, cancel) a request before it is sent.
using Foundation;

namespace WebKit;

public delegate NSUrlRequest? WebResourceOnRequestSend(WebView sender, NSObject identifier, NSUrlRequest request, NSUrlResponse? redirectResponse, WebDataSource dataSource);
