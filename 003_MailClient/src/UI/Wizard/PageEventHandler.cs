/*
 * Declares the handler type for wizard page events.
 */
namespace MailClient.UI.Wizard
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);
}
