namespace MailClient.Licensing;

public interface ILicenseSource
{
}
