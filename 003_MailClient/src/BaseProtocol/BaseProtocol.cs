using System.IO;
using System.Threading;
using Xilium.CefGlue;

namespace MailClient.BaseProtocol;

/// <summary>
/// A resource handler that answers from a stream: the subclass sets the stream and the headers
/// while processing the request, and the body is read from it in chunks. The handler owns the
/// stream. A failing read ends the body and goes to OnReadError; cancelling the request or
/// disposing the handler cancels cancellationTokenSource.
/// </summary>
public abstract class BaseProtocol : CefResourceHandler
{
	protected readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

	protected Stream stream;

	protected override bool ReadResponse(Stream response, int bytesToRead, out int bytesRead, CefCallback callback)
	{
		bytesRead = 0;
		var source = stream;
		if (source == null || bytesToRead <= 0 || cancellationTokenSource.IsCancellationRequested)
			return false;

		try
		{
			var buffer = new byte[bytesToRead];
			int read = source.Read(buffer, 0, buffer.Length);
			if (read <= 0)
				return false;
			response.Write(buffer, 0, read);
			bytesRead = read;
			// The data is there at once; the loader waits for this before it reads on.
			callback?.Continue();
			return true;
		}
		catch (Exception ex)
		{
			OnReadError(ex);
			return false;
		}
	}

	/// <summary>
	/// A read of the body failed; the body ends there. May run off the UI thread.
	/// </summary>
	protected virtual void OnReadError(Exception ex)
	{
	}

	protected override void Cancel()
	{
		cancellationTokenSource.Cancel();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// The token source is only cancelled, not disposed: a late Cancel may still reach it.
			cancellationTokenSource.Cancel();
			stream?.Dispose();
			stream = null;
		}
		base.Dispose(disposing);
	}
}
