namespace MailClient.UI;

/// <summary>
/// How a certificate lookup validates its results.
/// </summary>
[Flags]
public enum CertificateValidationOptions
{
	/// <summary>Only certificates valid at the given time are returned.</summary>
	ValidNow = 1,
	/// <summary>The certificate database may be searched as well as the stores.</summary>
	AllowDatabaseLookup = 2,
}
