namespace MailClient;

public class ZaltavexLicenseSource
{
}
