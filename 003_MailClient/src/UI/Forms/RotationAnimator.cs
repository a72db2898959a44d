namespace MailClient.UI.Forms;

public class RotationAnimator
{
}
