namespace MailClient.UI.Controls;

public class ItemWithBounds
{
}
