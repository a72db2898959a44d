using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Reminders;
using MailClient.Resources.UI;
using MailClient.Schedule;
using MailClient.Schedule.Recurrence;
using MailClient.Settings;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Schedule.Query;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;

namespace MailClient.UI.Notifications
{
    // Inside this namespace "Notifications" is the namespace itself; the resource class is meant.
    using Notifications = MailClient.Resources.UI.Notifications;

    /// <summary>
    /// Notifications of reminders.
    /// </summary>
    public class ScheduleObjectReminderNotificationHandler : INotificationHandler
    {
        #region Fields

        private const string itemIdTypeMail = "MAIL";
        private const string itemIdTypeEvent = "EVENT";
        private const string itemIdTypeTask = "TASK";

        public const string SnoozeAction = "SNOOZE";
        public const string DismissAction = "DISMISS";

        private Notification lastGroupNotification;

        #endregion Fields

        /// <summary>
        /// Occurs when the notification has been handled.
        /// </summary>
        public event NotificationEventHandler NotificationHandled;

        /// <summary>
        /// Type of the notification form.
        /// </summary>
        public Type NotificationFormType => typeof(FormMailReminderNotification);

        /// <summary>
        /// Name of the handler for displaying.
        /// </summary>
        public virtual string DisplayName => Notifications.Reminder;

        public string SettingsName => GetType().Name;

        /// <summary>
        /// Path to default sound for this type of notification.
        /// </summary>
        public string DefaultSoundPath => "new_mail.wav";

        public bool DefaultShowPopup => true;

        public bool DefaultPlaySound => true;

        public bool DefaultShowNotifyIcon => false;

        public bool IgnoreProtocolActivation => true;

        public NotificationPriorty Priority => NotificationPriorty.Highest;

        /// <summary>
        /// Flag indicating that notification should be displayed as a popup instead of notification in system tray.
        /// In this case, the value is always true.
        /// </summary>
        public bool IsForcedPopup => true;

        public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
        {
            if (!(notification?.Item is ReminderItem reminderItem))
            {
                return null;
            }

            if (reminderItem.Item is EventItem ||
                reminderItem.Item is TaskItem ||
                reminderItem.Item is List<IScheduleObject>)
            {
                InvokeReminderManagerForm();
                return null;
            }

            var form = new FormMailReminderNotification()
            {
                Title = reminderItem.Title,
                Content = reminderItem.ReminderDetail,
#if !MACOS
                HandCursorOverText = true,
#endif
                AutoHide = false,
            };

            form.TitleClick += new EventHandler(notificationForm_Click);
            form.ContentClick += new EventHandler(notificationForm_Click);
            form.Dismiss += (sender, e) =>
            {
                PerformAction(((FormMailReminderNotification)sender).CurrentNotification, DismissAction);
            };

            if (!string.IsNullOrWhiteSpace(reminderItem.ReminderAdditionalDetail))
            {
                form.Content += Environment.NewLine + reminderItem.ReminderAdditionalDetail;
            }

            return form;
        }

        private void notificationForm_Click(object sender, EventArgs e)
        {
            PerformAction(((FormGenericNotification)sender).CurrentNotification, string.Empty);
        }

        public IEnumerable<NotificationVisual> GetVisual(Notification n)
        {
            if (!(n?.Item is ReminderItem reminderItem))
            {
                yield break;
            }

            if (reminderItem.ReminderType == ReminderType.Desktop && Program.Settings.ReminderShowReminderWindow)
            {
                InvokeReminderManagerForm();
                yield break;
            }
            
            var notification = NotificationVisual.WithAppLogo();

            var items = reminderItem.Item as List<IScheduleObject>;
            if (items != null || lastGroupNotification != null)
            {
                if (lastGroupNotification != null)
                {
                    Notifier.Instance.GetPresenter().RemoveNotification(this, lastGroupNotification);
                }

                lastGroupNotification = n;

                int showCount = 0;
                notification.Scenario = NotificationScenario.GroupedReminder;
                notification.Caption = string.Format(Notifications.YouHaveNewReminders, Program.ReminderManager.NumberOfShownItems);
                notification.ItemId = "SCHEDULEGROUP";

                if (items != null)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];

                        if (i == 0)
                        {
                            notification.Text = item.Summary;
                        }
                        else if (i == 1)
                        {
                            notification.AdditionalText = item.Summary;
                        }
                    }

                    showCount = Math.Min(2, items.Count);
                }
                else
                {
                    notification.Text = reminderItem.Title;
                    showCount = 1;
                }

                notification.AttributionText = string.Format(Notifications.NewRemindersAndMore,
                    Program.ReminderManager.NumberOfShownItems - showCount);

                yield return notification;
                yield break;
            }

            notification.Caption = reminderItem.Title;
            notification.Text = reminderItem.ReminderDetail;

            if (!string.IsNullOrWhiteSpace(reminderItem.ReminderAdditionalDetail))
            {
                notification.AdditionalText = reminderItem.ReminderAdditionalDetail;
            }

            if (reminderItem.ReminderType == ReminderType.Desktop)
            {
                notification.Scenario = NotificationScenario.Reminder;
                
                if (reminderItem.Item is EventItem eventItem)
                {
                    notification.ItemId = $"{itemIdTypeEvent}#{eventItem.AccountId}#{eventItem.ComponentUid}";
                    if (eventItem.Type == RecurringItemType.RecurrenceException)
                    {
                        notification.ItemId += $"#{eventItem.RecurrenceIdUtc}";
                    }
                }

                if (reminderItem.Item is TaskItem taskItem)
                {
                    notification.ItemId = $"{itemIdTypeTask}#{taskItem.AccountId}#{taskItem.ComponentUid}";
                    if (taskItem.Type == RecurringItemType.RecurrenceException)
                    {
                        notification.ItemId += $"#{taskItem.RecurrenceIdUtc}";
                    }
                }

                notification.Buttons.Add(new NotificationButton()
                {
                    Text = Resources.UI.Notifications.Dismiss,
                    Action = DismissAction
                });

                notification.Buttons.Add(new NotificationButton()
                {
                    Text = Resources.UI.Notifications.Snooze,
                    Action = SnoozeAction
                });
            }
            else
            {
                notification.Scenario = NotificationScenario.ReminderSystemActivated;
                notification.ItemId = $"{itemIdTypeMail}#{ ((MailItem)reminderItem.Item).GetPersistentId()}";
                notification.AdditionalItemId = $"{itemIdTypeMail}#{((MailItem)reminderItem.AdditionalItem ?? (MailItem)reminderItem.Item).GetPersistentId()}";
            }

            yield return notification;
        }

        public bool IsCompatibleAccount(IAccount account)
        {
            return account == null;
        }

        public virtual bool IsCompatibleObject(Notification n)
        {
            if (n.IsContentOfType(typeof(ReminderItem)) && n.Item is ReminderItem reminderItem)
            {
                return reminderItem.ReminderType == ReminderType.Desktop;
            }

            return false;
        }

        public void PerformAction(Notification n, string action, string itemId = null, string param = null)
        {
            if (!(n?.Item is ReminderItem reminderItem))
            {
                return;
            }

            if (reminderItem.Item is EventItem eventItem)
            {
                if (eventItem.IsGhost) return;

                ExecuteActionSchedule(action, eventItem, param);
            }
            if (reminderItem.Item is TaskItem taskItem)
            {
                if (taskItem.IsGhost) return;

                ExecuteActionSchedule(action, taskItem, param);
            }
            if (reminderItem.Item is MailItem mailItem)
            {
                if (mailItem.IsGhost) return;

                ExecuteActionMail(action, mailItem, (object)reminderItem.AdditionalItem as MailItem ?? mailItem);
            }
            else if (reminderItem.Item is List<IScheduleObject>)
            {
                lastGroupNotification = null;
                InvokeReminderManagerForm();
            }

            NotificationHandled?.Invoke(this, new NotificationEventArgs(this, n));
        }

        /// <summary>
        /// Performs action for reminder on mail.
        /// </summary>
        /// <param name="itemId"> The mail item identifier.</param>
        /// <param name="action"> Action to perform.</param>
        /// <param name="param"> Additional parameters for action.</param>
        public void PerformAction(string itemId, string action, string param = null)
        {
            if (itemId == "SCHEDULEGROUP")
            {
                lastGroupNotification = null;
                InvokeReminderManagerForm();
                return;
            }

            var split = itemId.Split('#');
            if (split[0] == itemIdTypeMail && split.Length == 2)
            {
                PerformActionMail(action, split[1]);
            }

            if (split[0] == itemIdTypeEvent)
            {
                PerformActionEvent(action, itemId, param);
            }

            if (split[0] == itemIdTypeTask)
            {
                PerformActionTask(action, itemId, param);
            }
        }

        private void PerformActionMail(string action, string messageId)
        {
            var query = new Storage.Mail.Query.MessageIdQuery(MessageId.FromEncodedString(messageId));

            foreach (IAccountWithFolder account in Program.AccountManager.AccountsWithFolders.Where(a => a.AccountType.HasFlag(AccountType.Mail)))
            {
                var mailItem = account.FolderCache.AllItemFolder.CreateFilteredFolder(query).MailItems.FirstOrDefault();
                if (mailItem != null)
                {
                    ExecuteActionMail(action, mailItem, mailItem);
                }
            }
        }

        private static Storage.Application.Folder CreateFilteredFolderFromItemId(string itemId)
        {
            var split = itemId.Split('#');
            if (split.Length < 3)
            {
                return null;
            }

            var accountId = split[1];
            var componentUid = split[2];

            DateTime? recurrenceIdUtc = null;
            if (split.Length > 3 && DateTime.TryParse(split[3], out var recurrenceIdValue))
            {
                recurrenceIdUtc = recurrenceIdValue;
            }

            if (!(Program.AccountManager.GetAccountById(accountId) is IAccountWithFolder account))
            {
                return null;
            }

            var query = recurrenceIdUtc == null ?
                new UidQuery(componentUid) :
                new UidQuery(componentUid, recurrenceIdUtc.Value);

            Storage.Application.Folder folder = account.FolderCache.AllItemFolder.CreateFilteredFolder(query);
            return folder;
        }

        private void PerformActionEvent(string action, string itemId, string snoozeMinutes)
        {
            Storage.Application.Folder folder = CreateFilteredFolderFromItemId(itemId);
            if (folder == null)
            {
                return;
            }

            var eventItem = folder.EventItems.FirstOrDefault();
            if (eventItem == null)
            {
                return;
            }

            ExecuteActionSchedule(action, eventItem, snoozeMinutes);
        }

        private void PerformActionTask(string action, string itemId, string snoozeMinutes)
        {
            Storage.Application.Folder folder = CreateFilteredFolderFromItemId(itemId);
            if (folder == null)
            {
                return;
            }

            var taskItem = folder.TaskItems.FirstOrDefault();
            if (taskItem == null)
            {
                return;
            }

            ExecuteActionSchedule(action, taskItem, snoozeMinutes);
        }

        private void ExecuteActionMail(string action, MailItem mailItem, MailItem dismissMailItem)
        {
            if (action == DismissAction)
            {
                dismissMailItem.ClearNotifications();
                return;
            }

            formMail.ShowMailForm(mailItem);
        }

        private void ExecuteActionSchedule(string action, IScheduleObject item, string snoozeMinutes)
        {
            switch (action)
            {
                case DismissAction:
                    Program.ReminderManager.HideScheduleItem(item);

                    if (item.HasReminder)
                    {
                        item.DismissReminder();
                    }
                    break;
                case SnoozeAction:
                    TimeSpan snoozeTime;
                    if (snoozeMinutes == null || !int.TryParse(snoozeMinutes, out int minutes))
                    {
                        snoozeTime = TimeSpan.FromTicks(Program.Settings.ReminderFormDefaultSnoozeInterval);
                    }
                    else
                    {
                        snoozeTime = new TimeSpan(0, minutes, 0);
                    }
                    
                    item.SnoozeReminder(snoozeTime);
                    break;
                default:
                    Program.ReminderManager.HideScheduleItem(item);

                    EventItem eventItem = item as EventItem;
                    if (eventItem != null)
                    {
                        formEvent.ShowEventForm(eventItem, formEvent.InitialFocus.General);
                        break;
                    }

                    TaskItem taskItem = item as TaskItem;
                    if (taskItem != null)
                    {
                        formTask.ShowTaskForm(taskItem, null, null, formTask.FocusedUIItem.Unset);
                    }
                    break;
            }
        }

        private static void InvokeReminderManagerForm()
        {
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () =>
            {
                DesktopReminderManager.ShowForm();
            });
        }

        public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
        {
            return null;
        }

        public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
        {
            return null;
        }

        public bool ShouldPlaySound(object notification)
        {
            return true;
        }

        public void Uninitialize()
        {
        }
    }
}
