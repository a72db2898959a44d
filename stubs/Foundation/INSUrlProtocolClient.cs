// Stand-in for macOS Foundation's INSUrlProtocolClient: what the URL loading system offers a protocol to report a load.
namespace Foundation;

public interface INSUrlProtocolClient
{
	void ReceivedResponse(NSUrlProtocol protocol, NSUrlResponse response, NSUrlCacheStoragePolicy policy);

	void DataLoaded(NSUrlProtocol protocol, NSData data);

	void FinishedLoading(NSUrlProtocol protocol);

	void FailedWithError(NSUrlProtocol protocol, NSError error);
}
