/*
 * Carries unread and total item counts to event handlers; the constructor takes unread first and
 * total second.
 */
using System;

namespace MailClient.UI
{
    public class ItemsCountChangedEventArgs : EventArgs
    {
        private int totalCount;
        private int unreadCount;

        public int TotalCount => totalCount;

        public int UnreadCount => unreadCount;

        public ItemsCountChangedEventArgs(int unread, int total)
        {
            totalCount = total;
            unreadCount = unread;
        }
    }
}
