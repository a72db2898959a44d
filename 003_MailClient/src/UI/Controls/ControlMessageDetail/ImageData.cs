namespace MailClient.UI.Controls.ControlMessageDetail;

public class ImageData
{
}
