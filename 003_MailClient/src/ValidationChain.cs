using System.Security.Cryptography.X509Certificates;
using MailClient.Security;

namespace MailClient;

/// <summary>Builds and checks certificate chains the way the application trusts them.</summary>
public static class ValidationChain
{
	/// <summary>Whether a revocation status that cannot be found out counts as not revoked.</summary>
	public static bool IgnoreUnknownRevocationStatus { get; set; }

	/// <summary>
	/// Builds the chain of <paramref name="certificate"/> as of <paramref name="verificationTime"/>,
	/// using <paramref name="extraCertificates"/> as intermediates. True when the chain is valid.
	/// </summary>
	public static bool TryBuildChain(SecurityManager securityManager, X509Certificate2 certificate, X509Certificate2Collection? extraCertificates,
		DateTime verificationTime, X509RevocationMode revocationMode, out X509Chain? chain, out X509ChainStatusFlags statusFlags,
		out bool trusted, out string? errorText)
	{
		chain = new X509Chain();
		chain.ChainPolicy.RevocationMode = revocationMode;
		chain.ChainPolicy.RevocationFlag = X509RevocationFlag.ExcludeRoot;
		chain.ChainPolicy.VerificationTime = verificationTime.Kind == DateTimeKind.Utc ? verificationTime.ToLocalTime() : verificationTime;
		if (IgnoreUnknownRevocationStatus)
			chain.ChainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown | X509VerificationFlags.IgnoreEndRevocationUnknown
			                                       | X509VerificationFlags.IgnoreCtlSignerRevocationUnknown | X509VerificationFlags.IgnoreRootRevocationUnknown;
		if (extraCertificates != null)
			chain.ChainPolicy.ExtraStore.AddRange(extraCertificates);
		try
		{
			trusted = chain.Build(certificate);
		}
		catch (System.Security.Cryptography.CryptographicException e)
		{
			trusted = false;
			statusFlags = X509ChainStatusFlags.NoError;
			errorText = e.Message;
			return false;
		}
		statusFlags = chain.ChainStatus.Aggregate(X509ChainStatusFlags.NoError, (flags, status) => flags | status.Status);
		errorText = trusted ? null : string.Join("; ", chain.ChainStatus.Select(s => s.StatusInformation?.Trim()).Where(s => !string.IsNullOrEmpty(s)));
		return trusted;
	}
}
