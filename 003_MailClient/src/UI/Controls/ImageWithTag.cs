namespace MailClient.UI.Controls;

public class ImageWithTag
{
}
