namespace MailClient.Emoticons.Emoticons;

public class EmoticonManager
{
}
