namespace MailClient.UI.Forms;

public class ChatPage<T>
{
}
