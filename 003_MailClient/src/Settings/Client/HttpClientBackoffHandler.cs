using System.Net;
using System.Net.Http;

namespace MailClient.Settings.Client;

/// <summary>
/// Repeats a request that the server turned away for now (429 Too Many Requests, 503 Service
/// Unavailable), after the wait the server asks for (Retry-After) or a doubling one, a few times.
/// </summary>
public class HttpClientBackoffHandler : DelegatingHandler
{
	private const int MaxAttempts = 4;
	private static readonly TimeSpan FirstDelay = TimeSpan.FromSeconds(1);
	private static readonly TimeSpan MaxDelay = TimeSpan.FromSeconds(60);

	public HttpClientBackoffHandler(HttpMessageHandler innerHandler)
		: base(innerHandler)
	{
	}

	protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		TimeSpan delay = FirstDelay;
		for (int attempt = 1; ; attempt++)
		{
			var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
			bool busy = (int)response.StatusCode == 429 || response.StatusCode == HttpStatusCode.ServiceUnavailable;
			// A request with a body can be sent again only when its content can be read again.
			bool repeatable = request.Content == null || request.Content is ByteArrayContent;
			if (!busy || !repeatable || attempt >= MaxAttempts)
				return response;
			TimeSpan wait = delay;
			var retryAfter = response.Headers.RetryAfter;
			if (retryAfter?.Delta != null)
				wait = retryAfter.Delta.Value;
			else if (retryAfter?.Date != null)
				wait = retryAfter.Date.Value - DateTimeOffset.UtcNow;
			if (wait < TimeSpan.Zero)
				wait = TimeSpan.Zero;
			if (wait > MaxDelay)
				return response;
			response.Dispose();
			await Task.Delay(wait, cancellationToken).ConfigureAwait(false);
			delay = TimeSpan.FromTicks(Math.Min(delay.Ticks * 2, MaxDelay.Ticks));
		}
	}
}
