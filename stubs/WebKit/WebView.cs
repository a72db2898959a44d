// Stand-in for macOS WebKit's WebView: a view that shows web pages. It draws nothing (there is no
// renderer); it keeps the pages (HTML or URL) its frames are given, with their history, and raises
// the load events of WebKit for each load: policy decision, resource load (identifier, request,
// response, finish or failure) and frame load (provisional start, commit, script context, title,
// finish or failure). Given HTML, file:, data: and about: URLs are loaded; other schemes fail with
// an unsupported URL error.
using System.Text;
using System.Text.RegularExpressions;
using AppKit;
using Foundation;

namespace WebKit;

public class WebView : NSView
{
	private readonly List<(WebFrame Frame, NSUrlRequest Request, GivenContent? Content)> history = new List<(WebFrame, NSUrlRequest, GivenContent?)>();
	private readonly List<NSObject> visitedLinks = new List<NSObject>();
	private int historyIndex = -1;
	private int loadGeneration;
	private WebPreferences? preferences;

	public WebView()
	{
		MainFrame = new WebFrame(this, string.Empty, null);
		AddSubview(MainFrame.FrameView);
	}

	public WebFrame MainFrame { get; }

	/// <summary>
	/// The frame with the keyboard focus: the main frame while the view (or a view inside it) is
	/// its window's first responder.
	/// </summary>
	public WebFrame? SelectedFrame
	{
		get
		{
			for (var responder = Window?.FirstResponder; responder != null; responder = (responder as NSView)?.Superview)
			{
				if (responder == this)
				{
					return MainFrame;
				}
			}
			return null;
		}
	}

	public WebScriptObject WindowScriptObject => MainFrame.WindowObject;

	public WebPreferences Preferences
	{
		get => preferences ?? WebPreferences.StandardPreferences;
		set => preferences = value;
	}

	public virtual bool Editable { get; set; }

	public virtual bool MaintainsInactiveSelection => false;

	public bool IsLoading { get; private set; }

	/// <summary>
	/// The scale of the page's text (1 is 100 %); kept, as nothing is drawn.
	/// </summary>
	public float TextSizeMultiplier { get; set; } = 1;

	/// <summary>
	/// Whether editable text is checked for spelling as it is typed; kept, as there is no spell checker.
	/// </summary>
	public bool ContinuousSpellCheckingEnabled { get; set; }

	public WebPolicyDelegate? PolicyDelegate { get; set; }

	public WebUIDelegate? UIDelegate { get; set; }

	[Export("editingDelegate")]
	public NSObject? EditingDelegate { get; set; }

	public NSObject? DownloadDelegate { get; set; }

	public NSObject? ResourceLoadDelegate { get; set; }

	public event WebResourceIdentifierRequest? OnIdentifierForInitialRequest;

	public WebResourceOnRequestSend? OnSendRequest { get; set; }

	public event EventHandler<WebResourceReceivedResponseEventArgs>? OnReceivedResponse;

	public event EventHandler<WebResourceErrorEventArgs>? OnFailedLoading;

	public event EventHandler<WebResourceCompletedEventArgs>? OnFinishedLoading;

	public event EventHandler<WebFrameEventArgs>? StartedProvisionalLoad;

	public event EventHandler<WebFrameEventArgs>? CommitedLoad;

	public event EventHandler<WebFrameEventArgs>? FinishedLoad;

	public event EventHandler<WebFrameErrorEventArgs>? FailedLoadWithError;

	public event EventHandler<WebFrameEventArgs>? WillCloseFrame;

	public event EventHandler<WebFrameJavaScriptContextEventArgs>? DidCreateJavaScriptContext;

	public event EventHandler<WebFrameTitleEventArgs>? ReceivedTitle;

	/// <summary>
	/// Keeps the script on the main frame's window object; with no script engine it evaluates to
	/// an empty string.
	/// </summary>
	public string StringByEvaluatingJavaScriptFromString(string script)
	{
		MainFrame.WindowObject.EvaluateWebScript(script);
		return string.Empty;
	}

	/// <summary>
	/// Marks the next misspelled word; there is no spell checker and no laid-out text, so nothing is marked.
	/// </summary>
	public void CheckSpelling(NSObject? sender)
	{
	}

	public bool CanGoBack()
	{
		lock (history)
		{
			return historyIndex > 0;
		}
	}

	public bool CanGoForward()
	{
		lock (history)
		{
			return historyIndex >= 0 && historyIndex < history.Count - 1;
		}
	}

	public bool GoBack() => Go(-1);

	public bool GoForward() => Go(1);

	public void Reload(NSObject? sender) => MainFrame.Reload();

	public void ReloadFromOrigin(NSObject? sender) => MainFrame.Reload();

	[Export("stopLoading:")]
	public void StopLoading(NSObject? sender) => Stop();

	[Export("addVisitedLinks:")]
	public void AddVisitedLinks(NSArray visitedUrls)
	{
		lock (visitedLinks)
		{
			visitedLinks.AddRange(visitedUrls.Snapshot().Where(u => u != null)!);
		}
	}

	internal void Stop()
	{
		Interlocked.Increment(ref loadGeneration);
		IsLoading = false;
	}

	internal void CloseFrame(WebFrame frame) => WillCloseFrame?.Invoke(this, new WebFrameEventArgs(frame));

	/// <summary>
	/// Starts a load of the frame; the events follow on the main thread, as in WebKit. A later
	/// load or StopLoading cancels a load that has not started yet.
	/// </summary>
	internal void Load(WebFrame frame, NSUrlRequest request, GivenContent? content, WebNavigationType type, bool addToHistory)
	{
		var generation = Interlocked.Increment(ref loadGeneration);
		IsLoading = true;
		BeginInvokeOnMainThread(() =>
		{
			if (generation == loadGeneration)
			{
				try
				{
					RunLoad(frame, request, content, type, addToHistory);
				}
				finally
				{
					if (generation == loadGeneration)
					{
						IsLoading = false;
					}
				}
			}
		});
	}

	private void RunLoad(WebFrame frame, NSUrlRequest request, GivenContent? content, WebNavigationType type, bool addToHistory)
	{
		request.MainDocumentURL ??= frame == MainFrame ? request.Url : MainFrame.DataSource?.Request.Url;
		var actionInformation = new NSMutableDictionary();
		actionInformation["WebActionNavigationTypeKey"] = new NSNumber((int)type);
		actionInformation["WebActionOriginalURLKey"] = request.Url;
		actionInformation["WebActionModifierFlagsKey"] = new NSNumber(0);
		if (PolicyDelegate != null)
		{
			var listener = new WebPolicyDecisionListener();
			PolicyDelegate.DecidePolicyForNavigation(this, actionInformation, request, frame, listener);
			if (listener.Used == false)
			{
				return;
			}
		}

		var dataSource = new WebDataSource(frame, request) { Content = content };
		NSObject identifier = OnIdentifierForInitialRequest?.Invoke(this, request, dataSource) ?? new NSObject();
		if (OnSendRequest != null)
		{
			var sent = OnSendRequest(this, identifier, request, null, dataSource);
			if (sent == null)
			{
				Fail(frame, identifier, dataSource, -999, "cancelled");
				return;
			}
			request = sent;
			dataSource.Request = sent;
		}
		frame.ProvisionalDataSource = dataSource;
		StartedProvisionalLoad?.Invoke(this, new WebFrameEventArgs(frame));

		if (!TryGetContent(request, content, out var bytes, out var mimeType, out var encoding, out var errorCode, out var errorText))
		{
			Fail(frame, identifier, dataSource, errorCode, errorText);
			return;
		}
		var response = new NSUrlResponse(request.Url, mimeType, bytes.Length, encoding.WebName);
		dataSource.Response = response;
		dataSource.Data = new NSData(bytes);
		OnReceivedResponse?.Invoke(this, new WebResourceReceivedResponseEventArgs(identifier, response, dataSource));

		var source = encoding.GetString(bytes);
		frame.Commit(dataSource, source);
		if (addToHistory && frame == MainFrame)
		{
			lock (history)
			{
				history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
				history.Add((frame, request, content));
				historyIndex = history.Count - 1;
			}
		}
		CommitedLoad?.Invoke(this, new WebFrameEventArgs(frame));
		DidCreateJavaScriptContext?.Invoke(this, new WebFrameJavaScriptContextEventArgs(frame));
		var title = Regex.Match(source, @"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		if (title.Success)
		{
			ReceivedTitle?.Invoke(this, new WebFrameTitleEventArgs(HtmlAgilityPack.HtmlEntity.DeEntitize(title.Groups[1].Value).Trim(), frame));
		}
		OnFinishedLoading?.Invoke(this, new WebResourceCompletedEventArgs(identifier, dataSource));
		FinishedLoad?.Invoke(this, new WebFrameEventArgs(frame));
	}

	private void Fail(WebFrame frame, NSObject identifier, WebDataSource dataSource, nint code, string text)
	{
		var error = new NSError(new NSString("NSURLErrorDomain"), code, new NSDictionary(NSError.LocalizedDescriptionKey, new NSString(text)));
		frame.ProvisionalDataSource = null;
		OnFailedLoading?.Invoke(this, new WebResourceErrorEventArgs(identifier, error, dataSource));
		FailedLoadWithError?.Invoke(this, new WebFrameErrorEventArgs(error, frame));
	}

	private static bool TryGetContent(NSUrlRequest request, GivenContent? content, out byte[] bytes, out string mimeType, out Encoding encoding, out nint errorCode, out string errorText)
	{
		bytes = Array.Empty<byte>();
		mimeType = "text/html";
		encoding = Encoding.UTF8;
		errorCode = 0;
		errorText = string.Empty;
		if (content != null)
		{
			bytes = content.Bytes;
			mimeType = content.MimeType;
			encoding = content.Encoding;
			return true;
		}
		var url = request.Url;
		switch (url.Scheme?.ToLowerInvariant())
		{
			case "about":
				return true;
			case "file":
				var path = url.Path;
				if (path == null || !File.Exists(path))
				{
					errorCode = -1100;
					errorText = "The requested URL was not found on this server.";
					return false;
				}
				bytes = File.ReadAllBytes(path);
				mimeType = System.Web.MimeMapping.GetMimeMapping(path);
				return true;
			case "data":
				var match = Regex.Match(url.AbsoluteString, @"^data:([^,;]*)((?:;[^,;]*)*),(.*)$", RegexOptions.Singleline);
				if (!match.Success)
				{
					break;
				}
				mimeType = match.Groups[1].Value.Length > 0 ? match.Groups[1].Value : "text/plain";
				bytes = match.Groups[2].Value.Contains(";base64")
					? Convert.FromBase64String(match.Groups[3].Value)
					: Encoding.UTF8.GetBytes(Uri.UnescapeDataString(match.Groups[3].Value));
				return true;
		}
		errorCode = -1002;
		errorText = "unsupported URL";
		return false;
	}

	private bool Go(int step)
	{
		(WebFrame Frame, NSUrlRequest Request, GivenContent? Content) entry;
		lock (history)
		{
			var index = historyIndex + step;
			if (historyIndex < 0 || index < 0 || index >= history.Count)
			{
				return false;
			}
			historyIndex = index;
			entry = history[index];
		}
		Load(entry.Frame, entry.Request, entry.Content, WebNavigationType.BackForward, false);
		return true;
	}

	/// <summary>
	/// What a frame was given to show in place of a URL's content: HTML text or data of a MIME type.
	/// </summary>
	internal sealed class GivenContent
	{
		public GivenContent(byte[] bytes, string mimeType, Encoding encoding)
		{
			Bytes = bytes;
			MimeType = mimeType;
			Encoding = encoding;
		}

		public byte[] Bytes { get; }

		public string MimeType { get; }

		public Encoding Encoding { get; }
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			Stop();
			CloseFrame(MainFrame);
		}
		base.Dispose(disposing);
	}
}
