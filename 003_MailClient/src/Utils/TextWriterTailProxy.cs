namespace MailClient.Utils;

public class TextWriterTailProxy
{
}
