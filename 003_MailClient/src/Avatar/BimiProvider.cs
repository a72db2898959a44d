namespace MailClient.Avatar;

public class BimiProvider
{
}
