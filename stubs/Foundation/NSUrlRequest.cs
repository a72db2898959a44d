// Stand-in for macOS Foundation's NSUrlRequest: a URL load request (URL, method, headers, body).
namespace Foundation;

public class NSUrlRequest : NSObject
{
	public NSUrlRequest(NSUrl url)
	{
		Url = url;
	}

	protected NSUrlRequest(NSUrlRequest other)
	{
		Url = other.Url;
		HttpMethod = other.HttpMethod;
		Headers = other.Headers;
		Body = other.Body;
		MainDocumentURL = other.MainDocumentURL;
	}

	[Export("URL")]
	public virtual NSUrl Url { get; set; }

	public virtual string HttpMethod { get; set; } = "GET";

	public virtual NSDictionary? Headers { get; set; }

	public virtual NSData? Body { get; set; }

	/// <summary>
	/// The address of the main frame's document the request loads for (set by the web view).
	/// </summary>
	public virtual NSUrl? MainDocumentURL { get; set; }

	public NSObject MutableCopy() => new NSMutableUrlRequest(this);

	public override string ToString() => HttpMethod + " " + Url;
}
