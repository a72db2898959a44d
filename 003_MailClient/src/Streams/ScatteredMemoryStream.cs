namespace MailClient.Streams;

public class ScatteredMemoryStream
{
}
