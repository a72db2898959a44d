namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The subject box of the compose window: a spell-checked box that may hold variables
/// (placeholders replaced when the message is sent).
/// </summary>
public class ControlSpellCheckTextBoxWithVariable : ControlSpellCheckTextBox
{
}
