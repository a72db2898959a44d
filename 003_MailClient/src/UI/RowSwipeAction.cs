/*
 * Lists the actions a row swipe can trigger, with Disabled meaning no action.
 */
namespace MailClient.UI;

public enum RowSwipeAction
{
    Disabled,
    Flag,
    Delete,
    Forward,
    Archive,
    MoveToJunk,
    MarkAsRead,
    MarkAsUnread,
    Snooze,
    SendContact,
    SetReminder,
    MarkAsCompleted
}
