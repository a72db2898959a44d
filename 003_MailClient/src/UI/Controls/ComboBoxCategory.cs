namespace MailClient.UI.Controls;

public class ComboBoxCategory
{
}
