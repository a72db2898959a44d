namespace MailClient.UI.Controls;

public class PreferredSizeControl
{
}
