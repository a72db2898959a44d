// Stand-in for macOS WebKit's WebFrame: a frame of a web view. It keeps the page it was given (HTML,
// data or URL), its data source, document and window script object; loading goes through its web view.
using System.Text;
using Foundation;

namespace WebKit;

public class WebFrame : NSObject
{
	private readonly List<WebFrame> childFrames = new List<WebFrame>();

	internal WebFrame(WebView webView, string name, WebFrame? parentFrame)
	{
		WebView = webView;
		Name = name;
		ParentFrame = parentFrame;
	}

	public string Name { get; }

	public WebView WebView { get; }

	public WebFrame? ParentFrame { get; }

	public WebFrame[] ChildFrames
	{
		get
		{
			lock (childFrames)
			{
				return childFrames.ToArray();
			}
		}
	}

	/// <summary>
	/// What the frame shows: set when a load is committed.
	/// </summary>
	public WebDataSource? DataSource { get; private set; }

	/// <summary>
	/// What the frame is loading, until it is committed.
	/// </summary>
	public WebDataSource? ProvisionalDataSource { get; internal set; }

	public DomDocument? DomDocument { get; private set; }

	public WebScriptObject WindowObject { get; private set; } = new WebScriptObject();

	public WebFrameView FrameView { get; } = new WebFrameView();

	/// <summary>
	/// Shows the HTML; relative links resolve against the base URL (about:blank when none).
	/// </summary>
	public void LoadHtmlString(string htmlString, NSUrl? baseUrl)
	{
		var content = new WebView.GivenContent(Encoding.UTF8.GetBytes(htmlString ?? string.Empty), "text/html", Encoding.UTF8);
		WebView.Load(this, new NSUrlRequest(baseUrl ?? new NSUrl("about:blank")), content, WebNavigationType.Other, true);
	}

	/// <summary>
	/// Shows the data as a document of the MIME type (text in the named encoding, UTF-8 when unknown).
	/// </summary>
	public void LoadData(NSData data, string mimeType, string textEncodingName, NSUrl? baseUrl)
	{
		Encoding encoding;
		try
		{
			encoding = string.IsNullOrEmpty(textEncodingName) ? Encoding.UTF8 : Encoding.GetEncoding(textEncodingName);
		}
		catch (ArgumentException)
		{
			encoding = Encoding.UTF8;
		}
		var content = new WebView.GivenContent(data?.ToArray() ?? Array.Empty<byte>(), string.IsNullOrEmpty(mimeType) ? "application/octet-stream" : mimeType, encoding);
		WebView.Load(this, new NSUrlRequest(baseUrl ?? new NSUrl("about:blank")), content, WebNavigationType.Other, true);
	}

	public void LoadRequest(NSUrlRequest request)
	{
		WebView.Load(this, request, null, WebNavigationType.Other, true);
	}

	public void StopLoading() => WebView.Stop();

	/// <summary>
	/// Loads the shown page again.
	/// </summary>
	public void Reload()
	{
		var shown = DataSource;
		if (shown != null)
		{
			WebView.Load(this, shown.Request, shown.Content, WebNavigationType.Reload, false);
		}
	}

	/// <summary>
	/// Makes the data source the shown one, with a new document and script context; the child
	/// frames of the old page close.
	/// </summary>
	internal void Commit(WebDataSource dataSource, string source)
	{
		foreach (var child in ChildFrames)
		{
			WebView.CloseFrame(child);
		}
		lock (childFrames)
		{
			childFrames.Clear();
		}
		ProvisionalDataSource = null;
		DataSource = dataSource;
		DomDocument = new DomDocument(source);
		WindowObject = new WebScriptObject();
	}
}
