/*
 * A separate suggestion text box type that adds no members to its base class.
 */
namespace MailClient.UI.Controls.TextBox;

public class ControlContactCompanyTextBox : ControlTextSuggestionTextBox
{
}
