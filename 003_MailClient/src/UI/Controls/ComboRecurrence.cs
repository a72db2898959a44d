namespace MailClient.UI.Controls;

public class ComboRecurrence
{
}
