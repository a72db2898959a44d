namespace MailClient.UI.Forms;

public class HtmlWithoutSignatureReader
{
}
