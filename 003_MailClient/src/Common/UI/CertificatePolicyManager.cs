namespace MailClient.Common.UI;

public class CertificatePolicyManager
{
}
