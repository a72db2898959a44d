namespace MailClient.Avatar;

public class ImageInfo
{
}
