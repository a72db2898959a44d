namespace MailClient.UI.Controls;

public class ControlBalloonAttachmentDetail
{
}
