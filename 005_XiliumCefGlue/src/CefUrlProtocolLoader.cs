using System;
using System.IO;
using System.Text;
using System.Threading;
using AppKit;
using Foundation;

namespace Xilium.CefGlue;

/// <summary>
/// Loads a document whose answer comes from managed code rather than from WebKit's own loader: a
/// registered scheme runs through CefUrlProtocol, a resource handler given by the client's request
/// handler is driven directly. The answer is collected and then put into the frame on the main
/// thread, HTML as a string, anything else as data of its MIME type.
/// </summary>
internal sealed class CefUrlProtocolLoader : NSObject, INSUrlProtocolClient
{
	private const int BufferSize = 65536;

	private readonly CefFrame frame;
	private readonly string url;
	private readonly MemoryStream data = new MemoryStream();
	private string mimeType = "text/html";
	private string charset;
	private int finished;

	private CefUrlProtocolLoader(CefFrame frame, string url)
	{
		this.frame = frame;
		this.url = url;
	}

	public static void Run(CefFrame frame, NSUrlRequest request, CefResourceHandler handler)
	{
		var loader = new CefUrlProtocolLoader(frame, (string)request.Url.AbsoluteString);
		if (handler == null)
		{
			var protocol = new CefUrlProtocol(request, null, loader);
			ThreadPool.QueueUserWorkItem(_ => protocol.StartLoading());
		}
		else
		{
			ThreadPool.QueueUserWorkItem(_ => loader.Drive(handler, request));
		}
	}

	/// <summary>
	/// Runs a resource handler the way CEF does: ProcessRequest, then the headers, then reads until
	/// the handler reports the end. A read that returns true with no bytes waits for the handler's
	/// Continue.
	/// </summary>
	private void Drive(CefResourceHandler handler, NSUrlRequest nsRequest)
	{
		using var ready = new AutoResetEvent(false);
		var cancelled = false;
		using var callback = new CefCallback(new CefUrlProtocolCallback(() => ready.Set(), () => { cancelled = true; ready.Set(); }));
		try
		{
			using (var request = CefRequest.FromNative(nsRequest, frame))
			{
				if (!handler.processRequest(request, callback))
				{
					Finish(false);
					return;
				}
			}
			ready.WaitOne();
			if (cancelled)
			{
				Finish(false);
				return;
			}

			using (var response = CefResponse.Create())
			{
				handler.getResponseHeaders(response, out _, out _);
				SetContentType(response.MimeType, response.GetHeaderMap()?["Content-Type"]);
			}

			var buffer = new MemoryStream();
			while (!cancelled)
			{
				buffer.SetLength(0);
				if (!handler.readResponse(buffer, BufferSize, out int read, callback))
					break;
				if (read > 0)
					data.Write(buffer.GetBuffer(), 0, (int)Math.Min(read, buffer.Length));
				else
					ready.WaitOne();
			}
			Finish(!cancelled);
		}
		catch (Exception ex)
		{
			CefUtility.WriteLine($"CefUrlProtocolLoader({url}): {ex}");
			Finish(false);
		}
		finally
		{
			handler.Dispose();
		}
	}

	private void SetContentType(string mime, string contentType)
	{
		if (!string.IsNullOrEmpty(mime))
			mimeType = mime;
		if (!string.IsNullOrEmpty(contentType))
		{
			var parts = contentType.Split(';');
			if (string.IsNullOrEmpty(mime) && parts[0].Trim().Length > 0)
				mimeType = parts[0].Trim();
			foreach (var part in parts)
			{
				var p = part.Trim();
				if (p.StartsWith("charset=", StringComparison.OrdinalIgnoreCase))
					charset = p.Substring(8).Trim('"', ' ');
			}
		}
	}

	public void ReceivedResponse(NSUrlProtocol protocol, NSUrlResponse response, NSUrlCacheStoragePolicy policy)
	{
		var http = response as NSHttpUrlResponse;
		SetContentType(response?.MimeType, http?.AllHeaderFields?[(NSString)"Content-Type"]?.ToString());
	}

	public void DataLoaded(NSUrlProtocol protocol, NSData chunk)
	{
		var bytes = chunk?.ToArray();
		if (bytes != null)
		{
			lock (data)
				data.Write(bytes, 0, bytes.Length);
		}
	}

	public void FinishedLoading(NSUrlProtocol protocol) => Finish(true);

	public void FailedWithError(NSUrlProtocol protocol, NSError error) => Finish(false);

	/// <summary>
	/// Only the first end counts. A failed load leaves the frame with an empty document at the
	/// address, as a refused request does.
	/// </summary>
	private void Finish(bool success)
	{
		if (Interlocked.Exchange(ref finished, 1) != 0)
			return;

		byte[] bytes;
		lock (data)
			bytes = success ? data.ToArray() : new byte[0];

		NSApplication.SharedApplication.BeginInvokeOnMainThread(() =>
		{
			if (!frame.IsValid)
				return;
			if (mimeType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase) || bytes.Length == 0)
				frame.LoadString(Decode(bytes), url);
			else
				frame.LoadData(bytes, mimeType, charset ?? "utf-8", url);
		});
	}

	private string Decode(byte[] bytes)
	{
		Encoding encoding = Encoding.UTF8;
		if (!string.IsNullOrEmpty(charset))
		{
			try
			{
				encoding = Encoding.GetEncoding(charset);
			}
			catch (ArgumentException)
			{
			}
		}
		return encoding.GetString(bytes);
	}
}
