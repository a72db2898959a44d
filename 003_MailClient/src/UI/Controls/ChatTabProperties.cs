/*
 * Carries the IM account, contact, archive flags and optional new messages for a chat tab, all set
 * by the constructor; only HasLocalArchiveMessages can change later.
 */
using MailClient.Accounts;
using MailClient.Contact;
using MailClient.IM;
using System.Collections.Generic;
using System.Linq;

namespace MailClient.UI.Controls
{
    public class ChatTabProperties
    {
        public IIMAccount IMAccount { get; private set; }

        public IContact Contact { get; private set; }

        /// <summary>
        /// Recomputed on each read from the contact's first messenger entry; First() throws if that
        /// list is empty.
        /// </summary>
        public ContactIM ContactIM { get => Contact.InstantMessengers.First(); }

        public bool HasLocalArchiveMessages { get; set; }

        public bool SyncArchive { get; private set; }

        public List<IIMMessage> NewMessages { get; private set; }

        public ChatTabProperties(IIMAccount account, IContact contact, bool hasLocalArchiveMessages, bool syncArchive = false, List<IIMMessage> newMessages = null)
        {
            IMAccount = account;
            Contact = contact;
            HasLocalArchiveMessages = hasLocalArchiveMessages;
            SyncArchive = syncArchive;
            // Stays null when the caller passes no messages.
            NewMessages = newMessages;
        }
    }
}
