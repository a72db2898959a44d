namespace MailClient.UI.Forms;

public class SmimeComposeProcessUIInteraction
{
}
