namespace MailClient.UI.Controls;

public class ChatAllowedTextFormatting
{
}
