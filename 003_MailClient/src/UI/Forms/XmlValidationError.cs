namespace MailClient.UI.Forms;

public class XmlValidationError
{
}
