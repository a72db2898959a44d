namespace MailClient.UI.Controls.Chat;

public class ItemReaction
{
}
