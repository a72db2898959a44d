using System.Collections.Specialized;
using System.Threading;
using Foundation;

namespace Xilium.CefGlue;

/// <summary>
/// A request as handlers see it, read from the WebKit request.
/// </summary>
public sealed class CefRequest : IDisposable
{
	private static long lastIdentifier;

	private NSUrlRequest request;
	private string url;

	internal CefRequest(NSUrlRequest request)
		: this(request, null)
	{
	}

	private CefRequest(NSUrlRequest request, CefFrame frame)
	{
		this.request = request;
		Identifier = (ulong)Interlocked.Increment(ref lastIdentifier);
		url = (string)request?.Url?.AbsoluteString ?? string.Empty;
		Method = request?.HttpMethod ?? "GET";
		FirstPartyForCookies = (string)request?.MainDocumentURL?.AbsoluteString ?? frame?.Url ?? string.Empty;
		ResourceType = frame == null || frame.IsMain ? CefResourceType.MainFrame : CefResourceType.SubFrame;
		TransitionType = CefTransitionType.Explicit;
	}

	/// <summary>
	/// Null for a null request.
	/// </summary>
	internal static CefRequest FromNative(NSUrlRequest request, CefFrame frame) => request == null ? null : new CefRequest(request, frame);

	internal NSUrlRequest NativeRequest => request;

	public bool IsReadOnly => false;

	/// <summary>
	/// Unique per request object within the process.
	/// </summary>
	public ulong Identifier { get; }

	public string Url
	{
		get => url;
		set => url = value ?? string.Empty;
	}

	public string Method { get; set; }

	/// <summary>
	/// The address of the document the request belongs to.
	/// </summary>
	public string FirstPartyForCookies { get; set; }

	public CefResourceType ResourceType { get; }

	public CefTransitionType TransitionType { get; set; }

	public NameValueCollection GetHeaderMap()
	{
		var headers = new NameValueCollection();
		var fields = request?.Headers;
		if (fields != null)
		{
			foreach (var key in fields.Keys)
				headers.Add(key.ToString(), fields[key]?.ToString());
		}
		return headers;
	}

	public void Dispose()
	{
		request = null;
	}
}
