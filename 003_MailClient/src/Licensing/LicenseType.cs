namespace MailClient.Licensing;

public enum LicenseType
{
	Demo,
	Free,
}
