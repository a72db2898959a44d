namespace MailClient.Emoticons.Emoticons;

public class EmoticonsNestedFilter
{
}
