/*
 * Connects to the AI service over HTTP with the HttpClient the constructor receives. The two
 * writing calls put their named strings and the licence hardware id into a JSON body. They post it
 * to a path under the site address and hand the answer back as it streams in, one line at a time.
 * The quota call sends the hardware id as a query parameter and parses one JSON object. Each
 * response goes through ThrowOnError before its body is read. ThrowOnError turns refusals into
 * AIException and other failed statuses into HttpRequestException.
 */
using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using MailClient.Licensing;
using MailClient.Mail;
using MailClient.UI.Controls.SettingsControls;
using MailClient.UI.Forms;

namespace MailClient.Protocols.AI;

/// <summary>
/// The product's own artificial intelligence service, reached on the product's site
/// (<see cref="BrandingUtils.WebSite"/>): it writes texts and tells the quota left.
/// </summary>
public class zaltaVikService : IChatAIService
{
	private readonly HttpClient httpClient;

	public zaltaVikService(HttpClient httpClient)
	{
		this.httpClient = httpClient;
	}

	/// <summary>
	/// A fixed limit that callers can read; nothing in this class enforces it.
	/// </summary>
	public int MaxTokens => 4000;

	/// <summary>
	/// The reply kind is sent as its enum name, for example ReplyWithAI.ThankYou becomes
	/// "ThankYou". A null additionalData or sender goes out as a JSON null.
	/// </summary>
	public IAsyncEnumerable<string> ComposeEmailReplyAsync(ReplyWithAI replyWithAI, string content, string language, string? additionalData, MailAddress? sendingAddress, CancellationToken cancellationToken)
	{
		return PostAndReadAsync("api/ai/reply", new Dictionary<string, string?>
		{
			["kind"] = replyWithAI.ToString(),
			["content"] = content,
			["language"] = language,
			["additionalData"] = additionalData,
			["sender"] = sendingAddress?.ToString(),
		}, cancellationToken);
	}

	/// <summary>
	/// The instruction is free text, sent together with the text to rewrite.
	/// </summary>
	public IAsyncEnumerable<string> RewriteTextAsync(string instruction, string text, string language, CancellationToken cancellationToken)
	{
		return PostAndReadAsync("api/ai/rewrite", new Dictionary<string, string?>
		{
			["instruction"] = instruction,
			["content"] = text,
			["language"] = language,
		}, cancellationToken);
	}

	/// <summary>
	/// Asks the service how much of the user's quota is left.
	/// </summary>
	public async Task<RemainingQuota> GetRemainingQuota(CancellationToken cancellationToken)
	{
		using HttpResponseMessage response = await httpClient.GetAsync(Address("api/ai/quota") + "?hwguid=" + Uri.EscapeDataString(LicensingManager.HwGuid), cancellationToken).ConfigureAwait(false);
		// The status is checked first, so an error body is never parsed as quota JSON.
		ThrowOnError(response);
		string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		using JsonDocument document = JsonDocument.Parse(json);
		JsonElement root = document.RootElement;
		// The type is matched to an AiQuotaType member by name, ignoring case.
		AiQuotaType type = (AiQuotaType)Enum.Parse(typeof(AiQuotaType), root.GetProperty("type").GetString(), true);
		long remaining = root.GetProperty("remainingAiTokens").GetInt64();
		DateTime? refillDate = null;
		// refillDate is optional: if it is absent or not a string, the result has no refill date.
		if (root.TryGetProperty("refillDate", out JsonElement refill) && refill.ValueKind == JsonValueKind.String)
		{
			// RoundtripKind keeps the zone information: a trailing Z gives a Utc DateTime, an
			// offset gives a Local one converted from it, and no zone gives Unspecified.
			refillDate = DateTime.Parse(refill.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}
		return new RemainingQuota(type, remaining, refillDate);
	}

	/// <summary>
	/// The path is appended without a separator, so the site address must end with a slash.
	/// </summary>
	private static string Address(string path) => BrandingUtils.WebSite + path;

	/// <summary>
	/// Sends the request as JSON (with the hardware id of the licence) and hands on the answer as it comes, line by line.
	/// </summary>
	private async IAsyncEnumerable<string> PostAndReadAsync(string path, Dictionary<string, string?> values, [EnumeratorCancellation] CancellationToken cancellationToken)
	{
		// Adds the hardware id to the caller's dictionary; each caller builds a new dictionary per
		// request.
		values["hwguid"] = LicensingManager.HwGuid;
		using var request = new HttpRequestMessage(HttpMethod.Post, Address(path))
		{
			Content = new StringContent(JsonSerializer.Serialize(values), Encoding.UTF8, "application/json"),
		};
		request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/plain"));
		using HttpResponseMessage response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
		// The send returns as soon as the headers arrive, so the status is checked here, before
		// any of the body is streamed.
		ThrowOnError(response);
		using Stream stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
		using var reader = new StreamReader(stream, Encoding.UTF8);
		bool first = true;
		string? line;
		// Reads the body as it arrives. The last piece is yielded as soon as the stream ends.
		while ((line = await reader.ReadLineAsync().ConfigureAwait(false)) != null)
		{
			// The line reads take no token, so a cancellation is only noticed between lines.
			cancellationToken.ThrowIfCancellationRequested();
			// Every piece after the first starts with a newline, so joining the pieces rebuilds
			// the text. For example, lines "Hi" and "Bob" arrive as "Hi", then newline plus "Bob".
			// Line endings become Environment.NewLine, and a final trailing newline is dropped.
			yield return first ? line : Environment.NewLine + line;
			first = false;
		}
	}

	/// <summary>
	/// A refusal of the service as its <see cref="AIException"/>.
	/// </summary>
	private static void ThrowOnError(HttpResponseMessage response)
	{
		// Refusals the caller can act on are mapped to AIError values. 401 and 403 both mean
		// authentication failed.
		switch (response.StatusCode)
		{
			case HttpStatusCode.Unauthorized:
			case HttpStatusCode.Forbidden:
				throw new AIException(AIError.AuthenticationFailed);
			case HttpStatusCode.PaymentRequired:
				throw new AIException(AIError.SubscriptionMissing);
			// 429 (too many requests) is reported as the quota being used up.
			case (HttpStatusCode)429:
				throw new AIException(AIError.QuotaExceeded);
		}
		// Any other non-success status throws HttpRequestException; a success status passes
		// through.
		response.EnsureSuccessStatusCode();
	}
}
