namespace MailClient.Utils;

public class TailAppender
{
}
