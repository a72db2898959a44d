using System.Collections.Specialized;
using Foundation;

namespace Xilium.CefGlue;

/// <summary>
/// Status, MIME type and headers of a response, either read from WebKit's response or filled in
/// by a resource handler.
/// </summary>
public sealed class CefResponse : IDisposable
{
	private NameValueCollection headers = new NameValueCollection();

	private CefResponse()
	{
	}

	public static CefResponse Create() => new CefResponse();

	/// <summary>
	/// Null for a null response.
	/// </summary>
	internal static CefResponse FromNative(NSHttpUrlResponse response)
	{
		if (response == null)
			return null;

		var result = new CefResponse
		{
			Status = (int)response.StatusCode,
			MimeType = response.MimeType,
		};
		var fields = response.AllHeaderFields;
		if (fields != null)
		{
			foreach (var key in fields.Keys)
				result.headers.Add(key.ToString(), fields[key]?.ToString());
		}
		return result;
	}

	public bool IsReadOnly => false;

	public int Status { get; set; }

	public string StatusText { get; set; }

	public string MimeType { get; set; }

	public string GetHeader(string name) => headers[name];

	public NameValueCollection GetHeaderMap() => new NameValueCollection(headers);

	public void SetHeaderMap(NameValueCollection headerMap)
	{
		headers = headerMap == null ? new NameValueCollection() : new NameValueCollection(headerMap);
	}

	public void Dispose()
	{
	}
}
