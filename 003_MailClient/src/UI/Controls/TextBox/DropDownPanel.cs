namespace MailClient.UI.Controls.TextBox;

public class DropDownPanel
{
}
