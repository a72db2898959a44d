namespace MailClient.UI.Forms;

public class FormChatInviteMember
{
}
