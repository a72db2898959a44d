namespace MailClient;

public class BrandingUtils
{
}
