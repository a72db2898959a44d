// Stand-in for macOS WebKit's DomObject: the root of the DOM objects of a page.
using Foundation;

namespace WebKit;

public class DomObject : NSObject
{
}
