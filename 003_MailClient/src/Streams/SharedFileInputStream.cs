namespace MailClient.Streams;

public class SharedFileInputStream
{
}
