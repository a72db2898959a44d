using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace MailClient.Common.UI;

/// <summary>
/// Decides whether a server certificate is trusted: valid certificates are, and for the others the
/// user is asked (AcceptCertificate). Answers are remembered for the session, or for good when the
/// user asks so (kept in a file of the user's application data).
/// </summary>
public abstract class CertificatePolicyManager
{
	private readonly object syncRoot = new object();
	private readonly HashSet<string> acceptedForSession = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	private readonly bool ignoreUnknownRevocationStatus;
	private HashSet<string> acceptedPermanently;

	protected CertificatePolicyManager(bool ignoreUnknownRevocationStatus = false)
	{
		this.ignoreUnknownRevocationStatus = ignoreUnknownRevocationStatus;
	}

	/// <summary>
	/// Asks the user whether to accept a certificate that failed validation, and whether to
	/// remember the answer.
	/// </summary>
	protected abstract (bool allow, bool permanently) AcceptCertificate(X509Certificate certificate, X509Certificate2? certificate2, X509Chain? chain, string host, string certificateError, CancellationToken cancellationToken);

	/// <summary>
	/// Whether the certificate the server presented is to be trusted. Certificates issued under
	/// one of the trusted roots count as valid; with validateRevocation the chain is also checked
	/// for revoked certificates.
	/// </summary>
	public bool ValidateServerCertificate(string? host, X509Certificate? certificate, X509Chain? chain, SslPolicyErrors sslPolicyErrors, IReadOnlyList<X509Certificate>? trustedRoots, CancellationToken cancellationToken, bool validateRevocation = false)
	{
		if (certificate == null)
		{
			return false;
		}
		X509Certificate2 certificate2 = certificate as X509Certificate2 ?? new X509Certificate2(certificate);

		string error = GetValidationError(certificate2, sslPolicyErrors, trustedRoots, validateRevocation);
		if (error == null)
		{
			return true;
		}

		string key = (host ?? string.Empty) + "|" + certificate2.Thumbprint;
		lock (syncRoot)
		{
			if (acceptedForSession.Contains(key) || GetPermanentlyAccepted().Contains(key))
			{
				return true;
			}
		}

		if (cancellationToken.IsCancellationRequested)
		{
			return false;
		}
		(bool allow, bool permanently) = AcceptCertificate(certificate, certificate2, chain, host ?? string.Empty, error, cancellationToken);
		if (!allow)
		{
			return false;
		}
		lock (syncRoot)
		{
			acceptedForSession.Add(key);
			if (permanently && GetPermanentlyAccepted().Add(key))
			{
				SavePermanentlyAccepted();
			}
		}
		return true;
	}

	/// <summary>
	/// Null when the certificate is valid, else the reason it is not.
	/// </summary>
	private string GetValidationError(X509Certificate2 certificate, SslPolicyErrors sslPolicyErrors, IReadOnlyList<X509Certificate>? trustedRoots, bool validateRevocation)
	{
		if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0)
		{
			return "The certificate was issued for a different host name.";
		}
		if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) != 0)
		{
			return "The server did not present a certificate.";
		}

		using (var chain = new X509Chain())
		{
			chain.ChainPolicy.RevocationMode = validateRevocation ? X509RevocationMode.Online : X509RevocationMode.NoCheck;
			if (ignoreUnknownRevocationStatus)
			{
				chain.ChainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown | X509VerificationFlags.IgnoreEndRevocationUnknown;
			}
			bool hasExtraRoots = trustedRoots != null && trustedRoots.Count > 0;
			if (hasExtraRoots)
			{
				foreach (X509Certificate root in trustedRoots)
				{
					chain.ChainPolicy.ExtraStore.Add(root as X509Certificate2 ?? new X509Certificate2(root));
				}
				chain.ChainPolicy.VerificationFlags |= X509VerificationFlags.AllowUnknownCertificateAuthority;
			}

			bool valid = chain.Build(certificate);
			if (valid && hasExtraRoots && chain.ChainElements.Count > 0)
			{
				// An unknown authority is allowed only when it is one of the given roots.
				X509Certificate2 root = chain.ChainElements[chain.ChainElements.Count - 1].Certificate;
				bool rootTrusted = chain.ChainStatus.All(s => s.Status != X509ChainStatusFlags.UntrustedRoot)
					|| trustedRoots.Any(r => string.Equals(new X509Certificate2(r).Thumbprint, root.Thumbprint, StringComparison.OrdinalIgnoreCase));
				if (!rootTrusted)
				{
					return "The certificate is not issued by a trusted authority.";
				}
			}
			if (!valid)
			{
				return string.Join(" ", chain.ChainStatus.Select(s => s.StatusInformation.Trim()).Where(s => s.Length > 0).Distinct());
			}
		}
		return (sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0 && (trustedRoots == null || trustedRoots.Count == 0)
			? "The certificate chain could not be verified."
			: null;
	}

	private HashSet<string> GetPermanentlyAccepted()
	{
		if (acceptedPermanently == null)
		{
			acceptedPermanently = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			string path = GetStorePath();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					if (line.Trim().Length > 0)
					{
						acceptedPermanently.Add(line.Trim());
					}
				}
			}
		}
		return acceptedPermanently;
	}

	private void SavePermanentlyAccepted()
	{
		string path = GetStorePath();
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllLines(path, acceptedPermanently.OrderBy(k => k, StringComparer.OrdinalIgnoreCase));
	}

	private static string GetStorePath()
	{
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName ?? "MailClient", "accepted-certificates.txt");
	}
}
