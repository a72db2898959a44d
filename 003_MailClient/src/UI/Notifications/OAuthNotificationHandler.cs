/*
 * Shows a notification when an account's authorization has expired and, on click, re-acquires its
 * credentials and brings the account back online. Notifications are OAuthNotification instances
 * whose Item is an IAccountConfiguration: ChooseForm builds a popup form for them and GetVisual
 * builds a visual, and both skip configurations whose account the account manager cannot find.
 * Form clicks and notification actions go through PerformAction(Notification, ...), which raises
 * NotificationHandled and passes the configuration UID to PerformAction(itemId, ...), where the
 * work is done. That method sends a key press from the UI thread, then re-acquires credentials on
 * a background task.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Resources.UI;
using MailClient.UI.Forms.NotificationForms;

namespace MailClient.UI.Notifications
{
    // Inside this namespace "Notifications" is the namespace itself; the resource class is meant.
    using Notifications = MailClient.Resources.UI.Notifications;

    /// <summary>
    /// The handler for authorization notifications. It is used when the client detects that the authorization
    /// of a certain account has expired.
    /// </summary>
    internal class OAuthNotificationHandler : INotificationHandler
    {
        #region Fields

        /// <summary>
        /// Held while credentials are re-acquired, so repeated clicks, or clicks for several
        /// accounts, run ReacquireCredentials one at a time instead of concurrently.
        /// </summary>
        private object oauthLock = new object();

        /// <summary>
        /// Dictionary of account configurations for which the notification was already shown, and when did it happen.
        /// </summary>
        private readonly Dictionary<IAccountConfiguration, DateTime> lastNotified = new Dictionary<IAccountConfiguration, DateTime>();

        #endregion Fields

        /// <summary>
        /// Occurs when the notification has been handled.
        /// </summary>
        public event NotificationEventHandler NotificationHandled;

        /// <summary>
        /// Type of the notification form.
        /// </summary>
        public Type NotificationFormType => typeof(FormOAuthNotification);

        /// <summary>
        /// Name of the handler for displaying.
        /// </summary>
        public string DisplayName => Notifications.Authorization;

        /// <summary>
        /// Unlike the other handlers, which return their type name, this one returns an empty
        /// string.
        /// </summary>
        public string SettingsName => string.Empty;

        /// <summary>
        /// Path to default sound for this type of notification.
        /// </summary>
        public string DefaultSoundPath => "new_mail.wav";

        public bool DefaultShowPopup => true;

        public bool DefaultPlaySound => true;

        public bool DefaultShowNotifyIcon => false;

        /// <summary>Protocol activations are not ignored.</summary>
        public bool IgnoreProtocolActivation => false;

        /// <summary>
        /// Highest priority together with IsForcedPopup, against Normal for the migration handler.
        /// </summary>
        public NotificationPriorty Priority => NotificationPriorty.Highest;

        public bool IsForcedPopup => true;

        public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification n)
        {
            if (n is OAuthNotification && n.Item is IAccountConfiguration accountConfiguration)
            {
                // Returns null when an open OAuth form already shows a notification for the same
                // ConfigurationUID, so each account has at most one popup. Forms are matched by
                // UID, not by object reference.
                if (frms.OfType<FormOAuthNotification>().FirstOrDefault(f =>
                    {
                        var fConfig = f.CurrentNotification?.Item as IAccountConfiguration;
                        return fConfig != null && fConfig.ConfigurationUID == accountConfiguration.ConfigurationUID;
                    })
                    != null)
                {
                    return null;
                }

                // A configuration can outlive its account; without a live account there is no name
                // or avatar to show.
                var account = Program.AccountManager.GetAccountById(accountConfiguration.ConfigurationUID);
                if (account == null)
                {
                    return null;
                }

                // AutoHide is false, so the popup stays until the user acts. The content puts the
                // account name on the first line and the description below it.
                var form = new FormOAuthNotification
                {
                    Title = Notifications.AuthorizationTitle,
                    Content = account.Configuration.AccountName + Environment.NewLine + Notifications.AuthorizationDescription,
                    Image = AccountAvatarCache.GetAccountImage(account, new Size(256, 256)),
                    HandCursorOverText = true,
                    AutoHide = false
                };

                // Title, content and image clicks all run the same handler.
                form.TitleClick += new EventHandler(notificationForm_Click);
                form.ContentClick += new EventHandler(notificationForm_Click);
                form.ImageClick += new EventHandler(notificationForm_Click);

                return form;
            }

            return null;
        }

        private void notificationForm_Click(object sender, EventArgs e)
        {
            // The empty action makes no difference, because PerformAction(itemId, ...) ignores the
            // action, so any click starts re-authorization.
            PerformAction(((FormGenericNotification)sender).CurrentNotification, string.Empty);
        }

        public IEnumerable<NotificationVisual> GetVisual(Notification n)
        {
            if (n is OAuthNotification && n.Item is IAccountConfiguration accountConfiguration)
            {
                // Suppresses repeats per configuration. Example: a visual shown at 10:00:00 UTC
                // and requested again at 10:00:40 gives 40 s, under one minute, so nothing is
                // yielded. At 10:01:05 a new visual is yielded and that time is stored.
                if (lastNotified.TryGetValue(accountConfiguration, out DateTime notified))
                {
                    if (DateTime.UtcNow - notified < TimeSpan.FromMinutes(1))
                    {
                        yield break;
                    }
                }

                var account = Program.AccountManager.GetAccountById(accountConfiguration.ConfigurationUID);
                if (account == null)
                {
                    yield break;
                }

                // ImageKey swaps spaces for underscores, so "Work Mail" becomes
                // "account_Work_Mail". ItemId carries the configuration UID so that
                // PerformAction(itemId, ...) can find the account again.
                var notification = new NotificationVisual
                {
                    Image = AccountAvatarCache.GetAccountImage(account, new Size(256, 256)),
                    ImageKey = "account_" + accountConfiguration.AccountName.Replace(' ', '_'),
                    AttributionText = accountConfiguration.AccountName,
                    ItemId = accountConfiguration.ConfigurationUID,
                    Text = Notifications.AuthorizationDescription,
                    Caption = Notifications.AuthorizationTitle
                };

                // The time is stored only when a visual is actually produced; skipped calls don't
                // push the one-minute window forward.
                lastNotified[accountConfiguration] = DateTime.UtcNow;

                yield return notification;
            }
        }

        public bool IsCompatibleAccount(IAccount account)
        {
            // Returns false for every account, so matching rests on IsCompatibleObject alone.
            return false;
        }

        public bool IsCompatibleObject(Notification n)
        {
            return n is OAuthNotification;
        }

        public void PerformAction(Notification n, string action, string itemId = null, string param = null)
        {
            // Notifications without a configuration item end here, and NotificationHandled is not
            // raised for them.
            if (!(n?.Item is IAccountConfiguration accountConfiguration))
            {
                return;
            }

            // Raised before any re-authorization work. The next call goes through the interface to
            // the string overload with the configuration UID.
            NotificationHandled?.Invoke(this, new NotificationEventArgs(this, n));

            ((INotificationHandler)this).PerformAction(accountConfiguration.ConfigurationUID, action, param);
        }

        /// <summary>
        /// Performs action on notification.
        /// </summary>
        /// <param name="itemId"> The item identifier.</param>
        /// <param name="action"> Action to perform.</param>
        /// <param name="param"> Additional parameters for action.</param>
        public void PerformAction(string itemId, string action, string param = null)
        {
            var account = Program.AccountManager.GetAccountById(itemId);
            if (account == null)
            {
                return;
            }

            // Runs before the credential check, so it happens even for accounts without
            // credentials.
            Program.AccountManager.SetOAuthNotified(account.Configuration, null);

            // Without credentials the method ends here.
            if (account.Credentials != null)
            {
                Credentials credentials = account.Credentials;

                // The key input is sent on the UI thread through InvokeForm, and re-acquisition
                // then moves to a thread-pool task so the UI thread is not held while it runs.
                Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () =>
                {
                    // Builds a key press and its release. The second element is copied from the
                    // first and flagged KEYUP, and the key fields keep their default values.
                    // SendInput gets the count and the struct size.
                    WinApi.INPUT[] inputs = new WinApi.INPUT[2];
                    inputs[0].Type = WinApi.InputType.INPUT_KEYBOARD;
                    inputs[0].Data.Keyboard.Flags = WinApi.KEYEVENTF.KEYEVENTF_NONE;
                    inputs[1] = inputs[0];
                    inputs[1].Data.Keyboard.Flags = WinApi.KEYEVENTF.KEYEVENTF_KEYUP;
                    WinApi.Win32.SendInput(2, inputs, Marshal.SizeOf(typeof(WinApi.INPUT)));

                    Task.Run(() =>
                    {
                        lock (oauthLock)
                        {
                            // Runs with no cancellation and true as the last argument. The result
                            // decides whether the account goes online.
                            bool reaquired = Program.InteractionController.ReacquireCredentials(credentials, null, CancellationToken.None, true);

                            // A mail-bound account is set online and Receive fetches its mail.
                            // Otherwise an IM account is only set online. If re-acquisition fails,
                            // nothing changes.
                            MailAccount mailAccount = AccountUtils.GetBindingAccount<MailAccount>(account);
                            if (reaquired && mailAccount != null)
                            {
                                Program.AccountManager.SetAccountOnline(mailAccount);

                                mailAccount.Receive();
                            }
                            else if (reaquired)
                            {
                                if (account is IIMAccount imAccount)
                                {
                                    Program.AccountManager.SetAccountOnline(imAccount);
                                }
                            }
                        }
                    });
                });
            }
        }
        public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
        {
            return null;
        }

        public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
        {
            return null;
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

        /// <summary>
        /// Does nothing; lastNotified is not cleared here.
        /// </summary>
        public void Uninitialize()
        {
        }
    }
}
