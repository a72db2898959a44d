// Stand-in for macOS Foundation's NSUrlResponse: the metadata of a loaded URL.
namespace Foundation;

public class NSUrlResponse : NSObject
{
	public NSUrlResponse(NSUrl url, string? mimeType, nint expectedContentLength, string? textEncodingName)
	{
		Url = url;
		MimeType = mimeType;
		ExpectedContentLength = expectedContentLength;
		TextEncodingName = textEncodingName;
	}

	public NSUrl Url { get; }

	public string? MimeType { get; }

	/// <summary>
	/// -1 when the length is not known.
	/// </summary>
	public long ExpectedContentLength { get; }

	public string? TextEncodingName { get; }
}
