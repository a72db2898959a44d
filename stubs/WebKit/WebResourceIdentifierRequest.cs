// Stand-in for macOS WebKit's WebResourceIdentifierRequest: gives the identifier a resource load is known by.
using Foundation;

namespace WebKit;

public delegate NSObject WebResourceIdentifierRequest(NSObject sender, NSUrlRequest request, WebDataSource dataSource);
