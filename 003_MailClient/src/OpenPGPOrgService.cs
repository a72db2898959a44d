namespace MailClient;

public class OpenPGPOrgService
{
}
