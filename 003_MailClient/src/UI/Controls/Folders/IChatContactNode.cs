/*
 * Lets a folder tree node expose the chat contact it holds.
 */
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Folders
{
    public interface IChatContactNode
    {
        ContactItem Contact { get; }
    }
}
