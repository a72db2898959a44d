namespace MailClient.UI.Security;

public enum CertificateFilter
{
	All,
	Crypt,
	Other,
	PGP,
}
