/*
 * Adds a check for whether any selected mail item carries a given tag.
 */
using MailClient.Accounts;

namespace MailClient.UI.Controls.MainViewControls
{
    internal interface IMainViewControlMail : IMainViewControl
    {
        bool HasAnySelectedItemTag(string tag);
    }
}
