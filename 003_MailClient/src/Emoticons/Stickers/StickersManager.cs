namespace MailClient.Emoticons.Stickers;

/// <summary>The stickers that can be put into messages.</summary>
public class StickersManager
{
}
