namespace MailClient.Common.UI.ImageList;

public class ImageListItemWithBitmap
{
}
