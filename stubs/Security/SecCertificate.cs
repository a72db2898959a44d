// Stand-in for macOS Security's SecCertificate: a certificate, kept as its DER data.
using Foundation;

namespace Security;

public class SecCertificate : NSObject
{
	private readonly byte[] data;

	public SecCertificate(NSData data)
	{
		this.data = data.ToArray();
	}

	public NSData DerData => new NSData(data);
}
