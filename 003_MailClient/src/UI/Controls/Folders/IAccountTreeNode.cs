/*
 * Lets a folder tree node expose its account.
 */
using MailClient.Accounts;

namespace MailClient.UI.Controls.Folders
{
    public interface IAccountTreeNode
    {
        IAccount Account { get; }
    }
}
