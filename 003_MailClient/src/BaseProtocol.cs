using Xilium.CefGlue;

namespace MailClient;

/// <summary>
/// The base of the handlers that serve the application's own URL schemes to the browser views:
/// the content to send and the cancellation of requests once the handler goes away.
/// </summary>
public class BaseProtocol : CefResourceHandler, IDisposable
{
	/// <summary>The content being sent for the current request.</summary>
	protected Stream? stream;

	/// <summary>Cancelled when the handler is disposed, so requests still running stop.</summary>
	protected readonly CancellationTokenSource cancellationTokenSource = new();

	/// <summary>Called when reading the content fails while it is being sent.</summary>
	protected virtual void OnReadError(Exception ex)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (!disposing)
			return;
		cancellationTokenSource.CancelSafely();
		stream?.Dispose();
		stream = null;
	}
}
