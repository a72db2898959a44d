using System.IO;

namespace Xilium.CefGlue;

/// <summary>
/// Answers one request from managed code. The lower-case members are the entry points the loaders
/// call; they pass on to the overrides.
/// </summary>
public abstract class CefResourceHandler : IDisposable
{
	/// <summary>
	/// Return true and call callback.Continue once the headers are ready; false declines the
	/// request.
	/// </summary>
	protected abstract bool ProcessRequest(CefRequest request, CefCallback callback);

	/// <summary>
	/// A length of -1 means unknown; a redirect address, when set, sends the request elsewhere.
	/// </summary>
	protected abstract void GetResponseHeaders(CefResponse response, out long responseLength, out string redirectUrl);

	/// <summary>
	/// Write up to bytesToRead bytes to the stream and return true; return true with no bytes to
	/// answer later through the callback, false at the end.
	/// </summary>
	protected abstract bool ReadResponse(Stream response, int bytesToRead, out int bytesRead, CefCallback callback);

	protected virtual bool CanGetCookie(CefCookie cookie) => true;

	protected virtual bool CanSetCookie(CefCookie cookie) => true;

	protected abstract void Cancel();

	internal bool processRequest(CefRequest request, CefCallback callback) => ProcessRequest(request, callback);

	internal void getResponseHeaders(CefResponse response, out long responseLength, out string redirectUrl) => GetResponseHeaders(response, out responseLength, out redirectUrl);

	internal bool readResponse(Stream response, int bytesToRead, out int bytesRead, CefCallback callback) => ReadResponse(response, bytesToRead, out bytesRead, callback);

	internal void cancel() => Cancel();

	protected virtual void Dispose(bool disposing) { }

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
