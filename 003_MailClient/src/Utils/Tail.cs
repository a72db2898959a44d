namespace MailClient.Utils;

public class Tail
{
}
