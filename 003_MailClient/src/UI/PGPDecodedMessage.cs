namespace MailClient.UI;

public class PGPDecodedMessage
{
}
