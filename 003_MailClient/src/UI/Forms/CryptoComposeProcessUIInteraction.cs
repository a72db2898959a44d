namespace MailClient.UI.Forms;

public class CryptoComposeProcessUIInteraction
{
}
