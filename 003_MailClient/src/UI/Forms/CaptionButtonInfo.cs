namespace MailClient.UI.Forms;

public class CaptionButtonInfo
{
}
