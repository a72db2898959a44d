// Stand-in for macOS WebKit's DomDocument: the document of a loaded page; it keeps the page's source.
namespace WebKit;

public class DomDocument : DomObject
{
	internal DomDocument(string source)
	{
		Source = source;
	}

	internal string Source { get; }
}
