namespace MailClient.UI.Forms;

public class FormShareWithFriends
{
}
