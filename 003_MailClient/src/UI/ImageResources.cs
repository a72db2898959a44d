namespace MailClient.UI;

public class ImageResources
{
}
