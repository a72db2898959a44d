// Stand-in for macOS Foundation's NSUrlProtocol: loads the URLs of a scheme for the URL loading
// system, reporting to its client. The init message sets the request, cached response and client.
using ObjCRuntime;

namespace Foundation;

public abstract class NSUrlProtocol : NSObject
{
	private NSObject? client;

	protected NSUrlProtocol(NSObjectFlag t)
		: base(t)
	{
	}

	public NSUrlRequest? Request { get; private set; }

	public NSCachedUrlResponse? CachedResponse { get; private set; }

	public INSUrlProtocolClient? Client => client as INSUrlProtocolClient;

	[Export("initWithRequest:cachedResponse:client:")]
	private NativeHandle InitWithRequest(NSUrlRequest request, NSCachedUrlResponse? cachedResponse, NSObject client)
	{
		Request = request;
		CachedResponse = cachedResponse;
		this.client = client;
		return Handle;
	}

	public abstract void StartLoading();

	public abstract void StopLoading();
}
