namespace MailClient.UI.Forms;

public class MessageResponseComposer
{
}
