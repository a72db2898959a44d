/*
 * Bundles a host, its possibly null certificate and the SslPolicyErrors flags of a failed
 * certificate check into one read-only object, filled once by the constructor.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace MailClient.Protocols;

/// <summary>Why a server's certificate was refused.</summary>
public class CertificateValidationInfo
{
	public CertificateValidationInfo(string host, X509Certificate2? certificate, SslPolicyErrors sslPolicyErrors)
	{
		Host = host;
		Certificate = certificate;
		SslPolicyErrors = sslPolicyErrors;
	}

	public string Host { get; }

	public X509Certificate2? Certificate { get; }

	public SslPolicyErrors SslPolicyErrors { get; }
}
