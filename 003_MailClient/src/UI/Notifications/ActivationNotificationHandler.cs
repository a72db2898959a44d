/*
 * Turns an activation key found in incoming mail headers into a Yes/No popup that can activate the
 * licence. The constructor subscribes to the mail filter manager's filtered-received event, and
 * Uninitialize detaches it. When the feature flag is set and the zaltaVikLicenseSource has no
 * licence or is in demo mode, the first message carrying the activation header queues an
 * ActivationInfo notification. The popup form's events and the visual's buttons both lead to
 * PerformAction, which activates with the stored key, shows the licence form and raises
 * NotificationHandled.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Filters;
using MailClient.Licensing;
using MailClient.Resources.UI;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using NotificationPriorty = MailClient.UI.Notifications.NotificationPriorty;
using System.Windows.Forms;
using MailClient.Import.Version6;

namespace MailClient.UI.Notifications
{
    class ActivationNotificationHandler : INotificationHandler
    {
        private readonly object messageReceivedLock = new object();

        public ActivationNotificationHandler()
        {
            Program.MailFilterManager.FilteredReceivedMessages += NewMessagesReceived;
        }

        public void Uninitialize()
        {
            Program.MailFilterManager.FilteredReceivedMessages -= NewMessagesReceived;
        }

        /// <summary>
        /// An empty batch returns at once. At most one notification is queued per batch, because
        /// the loop returns after the first message whose headers hold the activation key; later
        /// keys in the same batch are not used.
        /// </summary>
        private void NewMessagesReceived(object sender, ItemWithAccountEventArgs<MailItemWithNotificationData> e)
        {
            if (e.Items.Count == 0)
            {
                return;
            }

            //Licensing
            if ((BrandingUtils.Features & ApplicationFeatures.EmActivateNotification) != 0)
            {
                // Only the zaltaVik license source understands activation keys; other sources are
                // ignored.
                if (Program.LicensingManager.Source is zaltaVikLicenseSource zaltaVikSource)
                {
                    // A key is offered only while there is no licence yet or demo mode is on, so
                    // an installation that already has a full licence gets no popup.
                    if (zaltaVikSource.License == null || zaltaVikSource.DemoMode)
                    {
                        foreach (var item in e.Items)
                        {
                            if (item.MailItem.Headers.TryGetValue("x-zaltavik-activation-key", out var key))
                            {
                                Notifier.Instance.AddNotification(new ActivationInfo(key));
                                return;
                            }
                        }
                    }
                }
            }
        }

        public event NotificationEventHandler NotificationHandled;

        public Type NotificationFormType
        {
            get { return typeof(FormActivationNotification); }
        }

        public string DisplayName
        {
            get { return Resources.UI.Notifications.Activation; }
        }

        public string SettingsName
        {
            get { return GetType().Name; }
        }

        public string DefaultSoundPath
        {
            get { return "new_mail.wav"; }
        }

        public bool DefaultShowPopup
        {
            get { return true; }
        }

        public bool DefaultPlaySound
        {
            get { return false; }
        }

        public bool DefaultShowNotifyIcon
        {
            get { return false; }
        }

        /// <summary>Protocol activations are not ignored.</summary>
        public bool IgnoreProtocolActivation => false;

        public NotificationPriorty Priority
        {
            get { return NotificationPriorty.Normal; }
        }

        public bool IsForcedPopup
        {
            get { return true; }
        }

        /// <summary>
        /// Matches only notifications whose item is an ActivationInfo, the type that
        /// NewMessagesReceived queues.
        /// </summary>
        public bool IsCompatibleObject(Notification n)
        {
            return n.Item is ActivationInfo;
        }

        /// <summary>
        /// Returns true only for a null account, so this notification is not bound to any account.
        /// </summary>
        public bool IsCompatibleAccount(IAccount account)
        {
            return account == null;
        }

        public bool ShouldPlaySound(object notification)
        {
            return true;
        }

        /// <summary>
        /// An existing popup is never reused. If the sequence holds any form, the first loop pass
        /// returns null. Only an empty sequence leads to a new form, whose Yes and No events are
        /// wired to PerformAction.
        /// </summary>
        public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
        {
            foreach (var item in frms)
            {
                return null;
            }
            var form = new FormActivationNotification();
            form.YesClicked += Form_YesClicked;
            form.NoClicked += Form_NoClicked;
            return form;
        }

        private void Form_YesClicked(object sender, EventArgs e)
        {
            // The sender is cast to FormGenericNotification, and its CurrentNotification carries
            // the ActivationInfo that PerformAction reads.
            PerformAction(((FormGenericNotification)sender).CurrentNotification, "yes");
        }

        private void Form_NoClicked(object sender, EventArgs e)
        {
            PerformAction(((FormGenericNotification)sender).CurrentNotification, "no");
        }

        public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
        {
            return null;
        }

        public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
        {
            return null;
        }

        protected virtual void OnNotificationHandled(NotificationEventArgs e)
        {
            if (NotificationHandled != null)
            {
                NotificationHandled(this, e);
            }
        }

        /// <summary>
        /// Queues a Version6Importer notification once the stored deletion reminder is due, with
        /// DateTime.MinValue meaning no reminder. For example, a reminder set to yesterday is
        /// earlier than DateTime.Now and triggers the notification, but one set to tomorrow does
        /// not. Each call queues again for as long as the reminder stays in the past.
        /// </summary>
        public static void CheckPendingMigrationTasks()
        {
            var pendingForDeletion = Version6Importer.V6DeletionReminder;
            if(pendingForDeletion != DateTime.MinValue && pendingForDeletion < DateTime.Now)
            {
                Notifier.Instance.AddNotification(typeof(Version6Importer));
            }
        }

        /// <summary>
        /// The action strings are the button Action values set in GetVisual and passed by the form
        /// handlers. Any string other than "yes" or "no" only brings the application to the front.
        /// </summary>
        public void PerformAction(Notification n, string action, string itemId = null, string param = null)
        {
            switch (action)
            {
                case "yes":
                    if (n?.Item is ActivationInfo activationInfo
                        && Program.LicensingManager.Source is zaltaVikLicenseSource zaltaVikSource)
                    {
                        // Activation runs only when no licence is present or demo mode is on. The
                        // licence form is shown whether or not activation ran.
                        if (zaltaVikSource.License == null || zaltaVikSource.DemoMode)
                        {
                            zaltaVikSource.Activate(activationInfo.Key, true, true);
                        }
                        zaltaVikSource.ShowLicenseForm();
                    }
                    break;
                case "no":
                    break;
                default:
                    UIUtils.ActivateApplication(false);
                    break;
            }
            // A null notification, as the string-based overload passes, skips NotificationHandled.
            if(n != null)
            { 
                OnNotificationHandled(new NotificationEventArgs(this, n));
            }
        }

        public void PerformAction(string itemId, string action, string param = null)
        {
            PerformAction(null, action, param, null);
        }

        /// <summary>
        /// Carries the key read from the activation header. It becomes the Notification.Item that
        /// IsCompatibleObject and PerformAction test for.
        /// </summary>
        public class ActivationInfo
        {
            public string Key { get; }

            public ActivationInfo(string key)
            {
                Key = key;
            }
        }

        /// <summary>
        /// Yields one visual with the app logo and two buttons. iconSize is 16x16 scaled for the
        /// display, and each button's Action matches a case in PerformAction.
        /// </summary>
        public IEnumerable<NotificationVisual> GetVisual(Notification n)
        {
            NotificationVisual nv = NotificationVisual.WithAppLogo();

            var iconSize = ScaleUtils.Scale(null, new System.Drawing.Size(16, 16));
            nv.Buttons.Add(new NotificationButton()
            {
                Text = Resources.UI.Notifications.Yes,
                Action = "yes",
                Image = MultiResImageResources.Task.GetSuitableImageForSize(iconSize),
                ImageKey = "yes_icon"
            });

            nv.Buttons.Add(new NotificationButton()
            {
                Text = Resources.UI.Notifications.No,
                Action = "no",
                Image = ImageResources.Cross.GetSuitableImageForSize(iconSize),
                ImageKey = "no_icon"
            });

            nv.Caption = Resources.UI.Notifications.ActivationKeyDetected;
            nv.Text = string.Format(Resources.UI.Notifications.ActivationKeyReceived, BrandingUtils.BrandName);
            yield return nv;
        }
    }
}
