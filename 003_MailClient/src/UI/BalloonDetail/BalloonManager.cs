namespace MailClient.UI.BalloonDetail;

public class BalloonManager
{
}
