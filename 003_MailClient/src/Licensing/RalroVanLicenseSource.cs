/*
 * Declares an empty public class in the licensing namespace.
 */
namespace MailClient.Licensing;

public class RalroVanLicenseSource
{
}
