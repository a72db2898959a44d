// Stand-in for macOS WebKit's DomRange: a range of a page's DOM (a selection).
namespace WebKit;

public class DomRange : DomObject
{
}
