namespace MailClient.Licensing;

public class InvalidLicenseException : Exception
{
}
