/*
 * Maps the three settings enums for swipe actions (mail, notes and tasks) onto the one
 * RowSwipeAction type that rows use. Each Get overload is a switch with Disabled as its fallback.
 * Each Try overload wraps the matching Get and reports whether the result is anything but
 * Disabled.
 */
using MailClient.Settings;

namespace MailClient.UI;

public static class RowSwipeActionConverter
{
    /// <summary>
    /// Some names change on the way, such as SetFlag to Flag and SnoozeReminder to Snooze. Any
    /// other value, including an undefined integer cast to the enum, becomes Disabled.
    /// </summary>
    public static RowSwipeAction GetRowSwipeAction(MailSwipeAction action)
        => action switch
        {
            MailSwipeAction.SetFlag => RowSwipeAction.Flag,
            MailSwipeAction.Archive => RowSwipeAction.Archive,
            MailSwipeAction.Delete => RowSwipeAction.Delete,
            MailSwipeAction.MoveToJunk => RowSwipeAction.MoveToJunk,
            MailSwipeAction.MarkAsRead => RowSwipeAction.MarkAsRead,
            MailSwipeAction.MarkAsUnread => RowSwipeAction.MarkAsUnread,
            MailSwipeAction.SnoozeReminder => RowSwipeAction.Snooze,
            _ => RowSwipeAction.Disabled
        };

    /// <summary>
    /// Returns false exactly when the action maps to Disabled, and result is still set to Disabled
    /// in that case.
    /// </summary>
    public static bool TryGetRowSwipeAction(MailSwipeAction action, out RowSwipeAction result)
    {
        result = GetRowSwipeAction(action);
        return result != RowSwipeAction.Disabled;
    }

    /// <summary>
    /// For notes, only Forward and Delete map to a row action.
    /// </summary>
    public static RowSwipeAction GetRowSwipeAction(NotesSwipeAction action)
        => action switch
        {
            NotesSwipeAction.Forward => RowSwipeAction.Forward,
            NotesSwipeAction.Delete => RowSwipeAction.Delete,
            _ => RowSwipeAction.Disabled
        };

    public static bool TryGetRowSwipeAction(NotesSwipeAction action, out RowSwipeAction result)
    {
        result = GetRowSwipeAction(action);
        return result != RowSwipeAction.Disabled;
    }

    /// <summary>
    /// For tasks, only MarkAsCompleted and Delete map to a row action.
    /// </summary>
    public static RowSwipeAction GetRowSwipeAction(TasksSwipeAction action)
        => action switch
        {
            TasksSwipeAction.MarkAsCompleted => RowSwipeAction.MarkAsCompleted,
            TasksSwipeAction.Delete => RowSwipeAction.Delete,
            _ => RowSwipeAction.Disabled
        };

    public static bool TryGetRowSwipeAction(TasksSwipeAction action, out RowSwipeAction result)
    {
        result = GetRowSwipeAction(action);
        return result != RowSwipeAction.Disabled;
    }
}
