/*
 * Lets an item source raise count-change events and report its unread and total counts.
 */
using System;

namespace MailClient.UI;

public interface IItemsCountObserver
{
    event EventHandler<ItemsCountChangedEventArgs> ItemsCountChanged;
    
    void GetItemsCount(out int unread, out int total);
}
