namespace MailClient.UI.Controls;

public class ComboBoxTimeZone
{
}
