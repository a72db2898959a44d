using System.Net.Http;
using System.Net.Http.Headers;

namespace MailClient.Settings.Client;

/// <summary>
/// Writes the HTTP requests and responses that pass through it to a log: the request line and
/// headers, and the response status and headers. Authorization and cookies are written only with
/// the authentication log on.
/// </summary>
public class HttpClientLoggingHandler : DelegatingHandler
{
	private static readonly string[] SecretHeaders = { "Authorization", "Proxy-Authorization", "Cookie", "Set-Cookie" };

	private readonly TextWriter writer;
	private readonly bool authLog;
	private readonly object sync = new object();

	public HttpClientLoggingHandler(HttpMessageHandler innerHandler, TextWriter writer, bool authLog)
		: base(innerHandler)
	{
		this.writer = writer;
		this.authLog = authLog;
	}

	protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		await LogRequest(request, cancellationToken, null).ConfigureAwait(false);
		HttpResponseMessage response;
		try
		{
			response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			Write(string.Format("{0:O} ! {1} {2}: {3}", DateTime.Now, request.Method, request.RequestUri, ex.Message));
			throw;
		}
		var lines = new List<string> { string.Format("{0:O} < {1} {2} ({3} {4})", DateTime.Now, (int)response.StatusCode, response.ReasonPhrase, request.Method, request.RequestUri) };
		AddHeaders(lines, response.Headers);
		if (response.Content != null)
			AddHeaders(lines, response.Content.Headers);
		Write(lines);
		return response;
	}

	/// <summary>Writes the request (line and headers); <paramref name="source"/> names who logs it, when not the handler itself.</summary>
	public Task LogRequest(HttpRequestMessage? request, CancellationToken cancellationToken, string? source)
	{
		if (request == null || cancellationToken.IsCancellationRequested)
			return Task.CompletedTask;
		var lines = new List<string> { string.Format("{0:O} > {1} {2}{3}", DateTime.Now, request.Method, request.RequestUri, source == null ? string.Empty : " [" + source + "]") };
		AddHeaders(lines, request.Headers);
		if (request.Content != null)
			AddHeaders(lines, request.Content.Headers);
		Write(lines);
		return Task.CompletedTask;
	}

	private void AddHeaders(List<string> lines, HttpHeaders headers)
	{
		foreach (var header in headers)
		{
			bool secret = SecretHeaders.Contains(header.Key, StringComparer.OrdinalIgnoreCase);
			lines.Add("    " + header.Key + ": " + (secret && !authLog ? "********" : string.Join(", ", header.Value)));
		}
	}

	private void Write(string line) => Write(new[] { line });

	private void Write(IEnumerable<string> lines)
	{
		lock (sync)
		{
			try
			{
				foreach (string line in lines)
					writer.WriteLine(line);
				writer.Flush();
			}
			catch (ObjectDisposedException)
			{
			}
		}
	}
}
