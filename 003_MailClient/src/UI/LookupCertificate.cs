namespace MailClient.UI;

public class LookupCertificate
{
}
