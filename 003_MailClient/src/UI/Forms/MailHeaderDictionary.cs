namespace MailClient.UI.Forms;

public class MailHeaderDictionary
{
}
