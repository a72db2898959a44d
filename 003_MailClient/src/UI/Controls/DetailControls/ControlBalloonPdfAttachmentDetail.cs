namespace MailClient.UI.Controls.DetailControls;

public class ControlBalloonPdfAttachmentDetail
{
}
