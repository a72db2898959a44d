/*
 * An event argument type that adds no data to EventArgs.
 */
namespace MailClient.UI.Controls.Chat;

public class CompletionEventArgs : EventArgs
{
}
