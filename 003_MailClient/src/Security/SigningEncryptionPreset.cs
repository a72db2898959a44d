namespace MailClient.Security;

/// <summary>
/// How messages sent from one address are signed and encrypted, and with which certificates.
/// Immutable: the With methods return changed copies.
/// </summary>
public sealed record SigningEncryptionPreset(
	bool SignMessages,
	bool EncryptMessages,
	bool IncludeCertificates,
	string? SigningCertificateThumbprint,
	string? SmimeEncryptionCertificateThumbprint,
	string? PgpEncryptionCertificateThumbprint)
{
	public SigningEncryptionPreset WithSignMessages(bool value) => this with { SignMessages = value };

	public SigningEncryptionPreset WithEncryptMessages(bool value) => this with { EncryptMessages = value };

	public SigningEncryptionPreset WithIncludeCertificates(bool value) => this with { IncludeCertificates = value };

	public SigningEncryptionPreset WithSigningCertificateThumbprint(string? value) => this with { SigningCertificateThumbprint = value };

	public SigningEncryptionPreset WithSmimeEncryptionCertificateThumbprint(string? value) => this with { SmimeEncryptionCertificateThumbprint = value };

	public SigningEncryptionPreset WithPgpEncryptionCertificateThumbprint(string? value) => this with { PgpEncryptionCertificateThumbprint = value };

	/// <summary>Whether any certificate is chosen (for signing or for either kind of encryption).</summary>
	public bool HasAnyCertificateThumbprint => !string.IsNullOrEmpty(SigningCertificateThumbprint) || !string.IsNullOrEmpty(SmimeEncryptionCertificateThumbprint) || !string.IsNullOrEmpty(PgpEncryptionCertificateThumbprint);
}
