using MailClient.UI;

namespace MailClient.Security.CertificateStorage;

/// <summary>A key server that can be searched for the certificates (public keys) of an address.</summary>
public interface ICertificateLookupService
{
	/// <summary>The name of the service (also how the user knows it).</summary>
	string Name { get; }

	bool IsEnabled { get; }

	Task<List<LookupCertificate>> SearchForCertificatesAsync(string emailAddress, CancellationToken cancellationToken);
}
