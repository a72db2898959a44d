using System;
using System.Collections.Generic;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Import.Version6;
using MailClient.Resources.UI;
using MailClient.UI.Forms.NotificationForms;

namespace MailClient.UI.Notifications;

/// <summary>
/// Data object representing count of new mails.
/// </summary>
internal class NewMailsCount
{
    /// <summary>
    /// Count of new mails.
    /// </summary>
    public int Value { get; set; }
}

/// <summary>
/// The handler for migration notifications. It asks whether to remove the V6 database left from the migration.
/// The question can be postponed by 14 days or turned off.
/// </summary>
internal class MigrationNotificationHandler : INotificationHandler
{
    private const string ACTION_LATER = "later";

    /// <summary>
    /// Occurs when the notification has been handled.
    /// </summary>
    public event NotificationEventHandler NotificationHandled;

    public Type NotificationFormType => typeof(FormMigrationNotification);

    public string DisplayName => Resources.UI.Notifications.MigrationTitle;

    public string SettingsName => GetType().Name;

    /// <summary>
    /// Disabled sound that will be played when <see cref="Notification"/> of this handler is displayed.
    /// </summary>
    public string DefaultSoundPath => "new_mail.wav";

    public bool DefaultShowPopup => true;

    public bool DefaultPlaySound => false;

    public bool DefaultShowNotifyIcon => false;

    /// <summary>Protocol activations are not ignored.</summary>
    public bool IgnoreProtocolActivation => false;

    public NotificationPriorty Priority => NotificationPriorty.Normal;

    public bool IsForcedPopup => true;

    public bool IsCompatibleObject(Notification n)
    {
        // Matches only notifications whose item is the Version6Importer type object itself, as
        // queued by CheckPendingMigrationTasks; an importer instance does not match.
        return n.Item is Type && n.Item.Equals(typeof(Version6Importer));
    }

    public bool IsCompatibleAccount(IAccount account)
    {
        // Only the account-less notification is handled, since the question concerns the whole
        // application rather than one account.
        return account == null;
    }

    /// <summary>
    /// Decides whether to play sound when the notification is shown.
    /// </summary>
    /// <param name="notification">To be shown associated item. Not used.</param>
    /// <returns><see langword="true"/> to play sound; <see langword="false"/> otherwise.</returns>
    public bool ShouldPlaySound(object notification)
    {
        return true;
    }

    public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
    {
        // no new form while another one is shown
        foreach (var frm in frms)
        {
            return null;
        }

        // The buttons pass a null notification to PerformAction, which is fine because the "yes",
        // "no" and "later" cases never read it.
        var notificatioForm = new FormMigrationNotification();
        notificatioForm.YesClicked += Form_YesClicked;
        notificatioForm.LaterClicked += Form_Later;
        notificatioForm.NoClicked += Form_NoClicked;

        return notificatioForm;
    }

    public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
    {
        return null;
    }

    public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
    {
        return null;
    }

    public void Uninitialize()
    {
    }

    private void Form_YesClicked(object sender, EventArgs e)
    {
        PerformAction((Notification)null, "yes");
    }

    private void Form_NoClicked(object sender, EventArgs e)
    {
        PerformAction((Notification)null, "no");
    }

    private void Form_Later(object sender, EventArgs e)
    {
        PerformAction((Notification)null, ACTION_LATER);
    }
    
    protected virtual void OnNotificationHandled(NotificationEventArgs e)
    {
        NotificationHandled?.Invoke(this, e);
    }

    /// <summary>
    /// Checks for pending migration tasks
    /// </summary>
    public static void CheckPendingMigrationTasks()
    {
        // DateTime.MinValue means the question is turned off; any other value is when to ask
        // again. For example, "later" pressed on day 1 at 10:00 stores day 15 at 10:00.
        if (Version6Importer.V6DeletionReminder != DateTime.MinValue && Version6Importer.V6DeletionReminder < DateTime.Now)
        {
            Notifier.Instance.AddNotification(typeof(Version6Importer));
        }
    }

    public void PerformAction(Notification n, string action, string itemId = null, string param = null)
    {
        switch (action)
        {
            case "yes":
                Version6Importer.RemoveV6Database();
                break;

            case "no":
                // DateTime.MinValue switches the reminder off for good, as
                // CheckPendingMigrationTasks skips it.
                Version6Importer.V6DeletionReminder = DateTime.MinValue;
                break;

            case ACTION_LATER:
                // Local time, compared against DateTime.Now in CheckPendingMigrationTasks.
                Version6Importer.V6DeletionReminder = DateTime.Now.AddDays(14);
                break;

            default:
                // Any other action, including an empty string from a click on the notification
                // body, only brings the application to the front.
                UIUtils.ActivateApplication();
                break;
        }
    }

    /// <summary>
    /// Performs action on notification.
    /// </summary>
    /// <param name="itemId"> The item identifier. Not used.</param>
    /// <param name="action"> Action to perform.</param>
    /// <param name="param"> Additional parameters for action. Not used.</param>
    public void PerformAction(string itemId, string action, string param = null)
    {
        ((INotificationHandler)this).PerformAction(null, action, null, null);
    }

    public IEnumerable<NotificationVisual> GetVisual(Notification n)
    {
        NotificationVisual batteryNotification = NotificationVisual.WithAppLogo();
        // 16x16 is scaled to the display so the button icons match the current DPI.
        var size = ScaleUtils.Scale(null, new System.Drawing.Size(16, 16));

        batteryNotification.Buttons.Add(new NotificationButton
        {
            Text = Resources.UI.Notifications.Yes,
            Action = "yes",
            Image = MultiResImageResources.Task.GetSuitableImageForSize(size, true),
            ImageKey = "yes_icon"
        });

        batteryNotification.Buttons.Add(new NotificationButton
        {
            Text = Resources.UI.Notifications.No,
            Action = "no",
            Image = ImageResources.Cross.GetSuitableImageForSize(size, true),
            ImageKey = "no_icon"
        });

        batteryNotification.Buttons.Add(new NotificationButton
        {
            Text = Resources.UI.Notifications.Later,
            Action = ACTION_LATER,
            Image = MultiResImageResources.Clock.GetSuitableImageForSize(size, true),
            ImageKey = "later_icon"
        });

        batteryNotification.Caption = Resources.UI.Notifications.MigrationTitle;
        // The brand name is inserted into the localized text, which must contain a {0}
        // placeholder.
        batteryNotification.Text = string.Format(Resources.UI.Notifications.PreviousVersion, BrandingUtils.BrandName);

        yield return batteryNotification;
    }
}
