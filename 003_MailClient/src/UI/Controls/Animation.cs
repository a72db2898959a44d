namespace MailClient.UI.Controls;

public class Animation
{
}
