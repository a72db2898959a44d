namespace MailClient.UI.Forms;

public class MailItemActionPair
{
}
