// Stand-in for macOS Foundation's NSHttpUrlResponse: the response to an HTTP request (status and headers).
namespace Foundation;

public class NSHttpUrlResponse : NSUrlResponse
{
	/// <summary>
	/// The text encoding name passed on is null, whereas Foundation takes it from the charset
	/// parameter of Content-Type.
	/// </summary>
	public NSHttpUrlResponse(NSUrl url, nint statusCode, string httpVersion, NSDictionary headerFields)
		: base(url, MimeTypeOf(headerFields), LengthOf(headerFields), null)
	{
		StatusCode = statusCode;
		HttpVersion = httpVersion;
		AllHeaderFields = headerFields;
	}

	public nint StatusCode { get; }

	public string HttpVersion { get; }

	public NSDictionary AllHeaderFields { get; }

	private static string? MimeTypeOf(NSDictionary headers) => Header(headers, "Content-Type")?.Split(';')[0].Trim();

	private static nint LengthOf(NSDictionary headers) => long.TryParse(Header(headers, "Content-Length"), out var length) ? (nint)length : -1;

	private static string? Header(NSDictionary headers, string name) =>
		headers?.Entries().FirstOrDefault(e => string.Equals(e.Key.ToString(), name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();
}
