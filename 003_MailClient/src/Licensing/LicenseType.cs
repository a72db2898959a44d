namespace MailClient.Licensing;

/// <summary>The kind of a licence: the time-limited demo, the free edition, or a paid licence.</summary>
public enum LicenseType
{
	Demo,
	Free,
	Paid,
}
