/*
 * Tells which input confirmed a text box entry: a mouse click, Tab, Enter or another key.
 */
namespace MailClient.UI.Controls.TextBox
{
    public enum ConfirmationSource
    {
        MouseClick,
        KeyTab,
        KeyEnter,
        KeyOther
    }
}
