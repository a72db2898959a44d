/*
 * Declares the notification layer. A presenter shows notifications and removes them per handler or
 * per item. Per-source settings step through popup, notify and sound options, each with a matching
 * image. Enums and delegates describe the notification form's state, the notification scenarios
 * and the event handling.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MailClient.UI.Notifications;

public interface INotificationPresenter
{
    /// <summary>
    /// soundPath defaults to null, so callers without a custom sound can leave it out.
    /// </summary>
    bool ShowNotification(INotificationHandler notHandler, Notification notification, string soundPath = null);

    void RemoveNotification(INotificationHandler notHandler, Notification notification);

    void RemoveNotificationForItem(object item);

    void Uninitialize();
}

public interface IUINotificationSetting
{
    string DisplayName { get; }
    Image PopupImage { get; }
    bool PopupNext();
    Image NotifyImage { get; }
    bool NotifyNext();
    Image SoundImage { get; }
    bool SoundNext();
    string SoundPath { get; set; }
    bool IsSoundPathOverridden { get; }
    bool CanClearSoundPath { get; }
    bool CanDisablePopup { get; }

    void SaveSetting();
}

/// <summary>
/// Stored as a byte, with values running from Hidden (0) to Disappearing (3).
/// </summary>
public enum NotificationFormState : byte
{
    Hidden,
    Appearing,
    Visible,
    Disappearing
}

public enum NotificationScenario
{
    Default,
    GroupedReminder,
    Reminder,
    ReminderSystemActivated
}

public delegate void NotificationEventHandler(object sender, NotificationEventArgs e);

public delegate void TrayIconClickDelegate(
    IEnumerable<object> notifications);
