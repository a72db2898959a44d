/*
 * Lets a tree node expose its instant-messaging account, typed through the IMAccount alias for
 * IIMAccount.
 */
using IMAccount = MailClient.Accounts.IIMAccount;

namespace MailClient.UI.Controls.Folders
{
    public interface IIMAccountNode
    {
        IMAccount IMAccount { get; }
    }
}
