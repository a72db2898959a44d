namespace MailClient;

public class BaseProtocol
{
}
