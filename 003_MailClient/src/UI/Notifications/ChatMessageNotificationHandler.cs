/*
 * Base for instant-message notification handlers: subclasses decide through IsCompatibleMessage
 * which messages qualify, and they supply the defaults. The constructor subscribes to IMManager's
 * message and chat-window events and to application activation, and Uninitialize detaches all
 * three. An incoming non-system message becomes a notification unless a focused main window
 * already shows its conversation. Later, activating the application or a chat window marks as
 * handled every tray notification whose conversation has become active. Popup forms, tray clicks
 * and the item-id overload of PerformAction all end in sending a quick reply or opening the chat.
 */
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.HtmlConversion;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Properties;
using MailClient.Resources.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NotificationPriorty = MailClient.UI.Notifications.NotificationPriorty;

namespace MailClient.UI.Notifications
{
    public abstract class ChatMessageNotificationHandler : INotificationHandler
    {
        public event NotificationEventHandler NotificationHandled;

        /// <summary>
        /// A notification matches only if its item is an IIMMessage whose channel is a ContactItem
        /// in a folder of an IIMAccount. That folder account is what goes to the subclass filter.
        /// Any other item returns false.
        /// </summary>
        public bool IsCompatibleObject(Notification n)
        {
            if (n.Item is IIMMessage message)
            {
                ContactItem item = message.Channel as ContactItem;
                if(item != null)
                {
                    IIMAccount IMAccount = item.Folder.Account as IIMAccount;
                    if(IMAccount != null)
                    {
                        return IsCompatibleMessage(message, IMAccount);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only IM accounts can carry these notifications; any other account type returns false.
        /// </summary>
        public bool IsCompatibleAccount(IAccount account)
        {
            return account is IIMAccount;
        }

        public abstract bool DefaultShowPopup { get; }
        public abstract bool DefaultPlaySound { get; }
        public abstract bool DefaultShowNotifyIcon { get; }
        public abstract string DefaultSoundPath { get; }

        public Type NotificationFormType
        {
            get { return typeof(FormIMMessageNotification); }
        }

        public string SettingsName
        {
            get { return GetType().Name; }
        }

        public abstract string DisplayName { get; }

        /// <summary>Protocol activations are not ignored.</summary>
        public bool IgnoreProtocolActivation => false;

        public NotificationPriorty Priority
        {
            get { return NotificationPriorty.High; }
        }

        public bool IsForcedPopup
        {
            get { return false; }
        }

        public ChatMessageNotificationHandler()
        {
            UIUtils.ApplicationActivated += UIUtils_ApplicationActivated;
            IMManager.Instance.IMMessageReceived += IMManager_IMMessageReceived;
            IMManager.Instance.ChatWindowActivated += IMManager_ChatWindowActivated;
        }

        private void UIUtils_ApplicationActivated(object sender, EventArgs e)
        {
            handleCurrentNotífications();
        }

        private void IMManager_ChatWindowActivated(object sender, EventArgs e)
        {
            handleCurrentNotífications();
        }

        /// <summary>
        /// Raises NotificationHandled for each of this handler's tray notifications whose channel
        /// and thread are active in any main form, focused or not. Items that are not IIMMessage or
        /// that have no channel are left untouched.
        /// </summary>
        private void handleCurrentNotífications()
        {
            foreach (var notification in Notifier.Instance.GetTrayNotifications(this))
            {
                var message = notification.Item as IIMMessage;
                if (message?.Channel != null)
                {
                    if (UIUtils.FindMainForms().Any(f => IMManager.Instance.IsConversationActive(f, message.Channel, message.Thread)))
                    {
                        OnNotificationHandled(new NotificationEventArgs(this, notification));
                    }
                }
            }
        }

        /// <summary>
        /// System messages never notify. A message whose conversation is active in a main form that
        /// contains focus is dropped, but one active in an unfocused window still notifies. Only
        /// after these checks is the subclass filter applied and the notification queued with the
        /// event's account.
        /// </summary>
        private void IMManager_IMMessageReceived(object sender, IMMessageEventArgs e)
        {
            if (e.Message.MessageType.HasFlag(MessageType.SystemMessage))
            {
                return;
            }
            if (e.Message.Channel != null)
            {
                if (UIUtils.FindMainForms().Any(f => f.ContainsFocus && IMManager.Instance.IsConversationActive(f, e.Message.Channel, e.Message.Thread)))
                {
                    return;
                }
            }
            if (!IsCompatibleMessage(e.Message, e.Account))
			{
		        return;	
			}
			
            Notifier.Instance.AddNotification(e.Message, e.Account);
        }

        protected abstract bool IsCompatibleMessage(IIMMessage message, IIMAccount account);

        /// <summary>
        /// The item is cast to IMMessage, and an invisible account yields a null form, so no popup
        /// appears. An existing form is reused only when the first notification it holds is an
        /// IIMMessage with the same UserUIN; a form whose first item differs is skipped. If any
        /// control of the reused form has focus, the new notification is marked handled at once.
        /// With no match, a new form is created with its click, reply, send, opt-out and focus
        /// events wired.
        /// </summary>
        public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
        {
            IMMessage m = ((IMMessage)notification.Item);
            if (m.Account.Status.Status == OnlineStatus.Invisible)
                return null;

            foreach (var f in frms) //Chceme pridat notifikaci do existujiciho formulare
            {
                FormIMMessageNotification form = (FormIMMessageNotification)f;
                foreach (var o in form.Notifications)
                {
                    if (!(o is IIMMessage) || ((IIMMessage)o).UserUIN != m.UserUIN)
                    {
                        break;
                    }

                    foreach (Control ctrl in form.Controls)
                    {
                        if (ctrl.Focused)
                        {
                            OnNotificationHandled(new NotificationEventArgs(this, notification));
                            break;
                        }
                    }

                    return form;
                }
            }

            FormIMMessageNotification frm = new FormIMMessageNotification();

            EventHandler eh = new EventHandler(notificationForm_Click);
            frm.TitleClick += eh;
            frm.ContentClick += eh;
            frm.ImageClick += eh;
            frm.DontShowNotifications += notificationForm_DontShowNotifications;

            foreach (var ctrl in frm.Controls)
            {
                ((Control)ctrl).GotFocus += ctrl_GotFocus;
            }

            frm.MessageSent += notificationForm_MessageSent;
            frm.Reply += notificationForm_Reply;

            return frm;
        }

        /// <summary>
        /// When a popup control gains focus, every tray notification from the current message's
        /// sender is marked handled. Notification removal on that form is suspended for the call
        /// and resumed afterwards.
        /// </summary>
        private void ctrl_GotFocus(object sender, EventArgs e)
        {
            var c = sender as Control;
            if (c != null)
            {
                var f = c.Parent as FormIMMessageNotification;
                if (f != null && f.CurrentNotification != null)
                {
                    f.SuppressNotificationRemove();
                    handleContactNotifications(f.CurrentMessage);
                    f.ResumeNotificationRemove();
                }
            }
        }

        /// <summary>
        /// The argument itself, not a Notification, is cast to IMMessage. Sound is off only while
        /// the message's account is invisible.
        /// </summary>
        public bool ShouldPlaySound(object notification)
        {
            if (((IMMessage)notification).Account.Status.Status == OnlineStatus.Invisible) return false;
            return true;
        }

        /// <summary>
        /// The tray icon is hidden only if every notification's account is invisible. For example,
        /// one invisible and one online notification keep it visible. Dark taskbar text selects
        /// icon_chat, and light text selects the white variant.
        /// </summary>
        public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
        {
            bool shouldHide = true;
            foreach (Notification n in notifications)
            {
                if (((IMMessage)n.Item).Account.Status.Status != OnlineStatus.Invisible)
                {
                    shouldHide = false;
                    break;
                }
            }

            System.Drawing.Icon icon = CommonPaintUtils.GetWindowsTaskbarTextColor().IsDarkColor() ? MailClient.Properties.Resources.icon_chat : MailClient.Properties.Resources.icon_chat_white;

            if (shouldHide)
            {
                return new TrayIconShowInfo(false, false, icon, string.Empty);
            }
            else
            {
                var nii = new TrayIconShowInfo(true, true, icon, string.Empty);
                nii.IconClick += trayIcon_Click;
                return nii;
            }
        }

        /// <summary>
        /// The overlay shows unless formMain is the active form. The same dark or light text check
        /// picks the semi-transparent icon.
        /// </summary>
        public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
        {
            return new TaskbarIconShowInfo(!(Form.ActiveForm is formMain),
                CommonPaintUtils.GetWindowsTaskbarTextColor().IsDarkColor() ? MailClient.Properties.Resources.icon_chat_semitransparent : MailClient.Properties.Resources.icon_chat_white_semitransparent,
                MailClient.Resources.UI.Notifications.IncomingMail);
        }

        public void Uninitialize()
        {
            UIUtils.ApplicationActivated -= UIUtils_ApplicationActivated;
            IMManager.Instance.IMMessageReceived -= IMManager_IMMessageReceived;
            IMManager.Instance.ChatWindowActivated -= IMManager_ChatWindowActivated;
        }

        /// <summary>
        /// Opens one chat per distinct UserUIN among messages that have a channel, and marks every
        /// tray notification handled, including items that are not IMMessage. For example, three
        /// messages from two users open two chats and clear three notifications.
        /// </summary>
        private void trayIcon_Click(object sender, EventArgs e)
        {
            var notifications = Notifier.Instance.GetTrayNotifications(this);

            var uins = new List<string>();

            foreach (var n in notifications)
            {
                var msg = n.Item as IMMessage;

                if (msg != null)
                {
                    if (!uins.Contains(msg.UserUIN) && msg.Channel != null)
                    {
                        uins.Add(msg.UserUIN);
                        IMManager.Instance.StartChat(Program.Context.MainForm, msg.Account, msg.Channel, msg.Thread, false);
                    }
                }

                OnNotificationHandled(new NotificationEventArgs(this, n));
            }
        }

        /// <summary>
        /// The text typed in the popup is passed to PerformAction as its param.
        /// </summary>
        private void notificationForm_MessageSent(object sender, EventArgs e)
        {
            var notificationForm = sender as FormIMMessageNotification;
            if (notificationForm != null)
            {
                PerformAction(notificationForm.CurrentNotification, ACTION_QUICKREPLY, notificationForm.Message);
            }
        }

        /// <summary>
        /// Turns off both the popup and the sound for this handler.
        /// </summary>
        private void notificationForm_DontShowNotifications(object sender, EventArgs e)
        {
            new UINotificationSetting(this, null, null, null)
            {
                ShowPopup = false,
                PlaySound = false
            }.SaveSetting();
        }

        private void notificationForm_Click(object sender, EventArgs e)
        {
            startChat(sender);
        }

        private void notificationForm_Reply(object sender, EventArgs e)
        {
            startChat(sender);
        }

        /// <summary>
        /// An empty action takes the non-quick-reply branch of PerformAction, which opens the chat.
        /// </summary>
        private void startChat(object sender)
        {
            var notificationForm = sender as FormIMMessageNotification;
            if (notificationForm != null)
            {
                PerformAction(notificationForm.CurrentNotification, string.Empty);
            }
        }

        /// <summary>
        /// Marks handled every tray notification whose UserUIN equals the pattern's in a
        /// culture-aware, case-insensitive comparison. Each tray item is cast to IIMMessage, so
        /// every notification of this handler must carry one.
        /// </summary>
        private void handleContactNotifications(IIMMessage patternNotification)
        {
            foreach (var n in Notifier.Instance.GetTrayNotifications(this)) { if (((IIMMessage)n.Item).UserUIN.Equals(patternNotification.UserUIN, StringComparison.CurrentCultureIgnoreCase)) { OnNotificationHandled(new NotificationEventArgs(this, n)); } }
        }

        protected virtual void OnNotificationHandled(NotificationEventArgs e)
        {
            if (NotificationHandled != null)
            {
                NotificationHandled(this, e);
            }
        }

        private const string ACTION_QUICKREPLY = "quickreply";

        /// <summary>
        /// An item that is not an IMMessage becomes null, and the private overload then returns
        /// without acting.
        /// </summary>
        public void PerformAction(Notification n, string action, string itemId = null, string param = null)
        {
            PerformAction(n?.Item as IMMessage, action, param);
        }

        /// <summary>
        /// Clears the sender's tray notifications first. A quick reply then sends param as a plain,
        /// system-flagged message in the same channel and thread; any other action opens the chat.
        /// An empty reply sends nothing, and a failed send shows an error box without opening the
        /// chat.
        /// </summary>
        private void PerformAction(IMMessage message, string action, string param = null)
        {
            if (message == null)
            {
                return;
            }

            //Hide from tray
            handleContactNotifications(message);

            //Perform Action
            if (action == ACTION_QUICKREPLY)
            {
                if (!string.IsNullOrEmpty(param))
                {
                    var outMsg = new IMMessageComposer(message.ContactId, message.Sender, message.Channel, message.IMType, message.UserUIN, IMFlags.System | IMFlags.Plain, DateTime.UtcNow, message.Thread, string.Empty, param);
                    if (!IMManager.Instance.SendMessage(message.Account, outMsg, null))
                    {
                        MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Controls_base.MessageCannotBeSend,
                            MailClient.Resources.UI.Controls_base.UnableToSendMessage,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else
            {
                if (message.Channel != null)
                {
                    IMManager.Instance.StartChat(Program.Context.MainForm, message.Account, message.Channel, message.Thread, false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the conversation from an item id encoded in GetVisual. Sender, channel and
        /// thread are looked up only when confUID resolves to an IM account, and both contact ids
        /// are searched in the first contact home set. If the account, sender or channel stays
        /// unresolved, nothing happens.
        /// </summary>
        public void PerformAction(string itemId, string action, string param = null)
        {
            var decoded = NotificationUtils.DecodeDictionary(itemId ?? string.Empty);

            IIMAccount account = null;
            ContactItem sender = null;
            IContact channel = null;
            string thread = string.Empty;

            string idStr;
            if(decoded.TryGetValue("confUID", out idStr))
            {
                account = Program.AccountManager.GetAccountById(idStr) as IIMAccount;

                if(account != null)
                {
                    if(decoded.TryGetValue("senderUniqueId", out idStr) && idStr != null)
                    {
                        sender = account.GetHomeSet(Storage.Application.FolderType.Contact)
                            .First()
                            .ContactItems.FindItemByUniqueId(idStr);
                    }
                    if (decoded.TryGetValue("channelUniqueId", out idStr) && idStr != null)
                    {
                        channel = account.GetHomeSet(Storage.Application.FolderType.Contact)
                            .First()
                            .ContactItems.FindItemByUniqueId(idStr);
                    }
                    if(decoded.TryGetValue("thread", out idStr) && idStr != null)
                    {
                        thread = idStr;
                    }
                }
            }

            IMType imType = IMType.unknown;
            if (decoded.TryGetValue("imtype", out idStr) && idStr != null)
            {
                // Enum.Parse throws ArgumentException for text that names no IMType member.
                // GetVisual stores IMType.ToString(), which parses back.
                imType = (IMType)Enum.Parse(typeof(IMType), idStr);
            }

            string userUin;
            decoded.TryGetValue("userUIN", out userUin);

            if(account == null || sender == null || channel == null)
            {
                return;
            }

            //Perform Action
            if (action == ACTION_QUICKREPLY)
            {
                if (!string.IsNullOrEmpty(param))
                {
                    var outMsg = new IMMessageComposer(sender.DataObject.Oid, sender, channel, imType, userUin,
                        IMFlags.System | IMFlags.Plain, DateTime.UtcNow, thread, string.Empty, param);
                    // A failed quick reply here opens the chat instead of showing an error box.
                    if (!IMManager.Instance.SendMessage(account, outMsg, null))
                    {
                        //Failed to send -> Open chat instead
                        IMManager.Instance.StartChat(Program.Context.MainForm, account, channel, thread, false);
                        return;
                    }
                }
            }
            else
            {
                if (channel != null)
                {
                    IMManager.Instance.StartChat(Program.Context.MainForm, account, channel, thread, false);
                }
            }
        }

        /// <summary>
        /// Yields one visual. It has a reply button and text box when quick answers are enabled,
        /// the sender as caption, and the plain-text message with attachment names appended. It
        /// also carries an encoded item id for the string overload of PerformAction.
        /// </summary>
        public IEnumerable<NotificationVisual> GetVisual(Notification n)
        {
            NotificationVisual nv = new NotificationVisual();

            if (Program.Settings.ShowQuickAnswerInNotification)
            {
                nv.Buttons.Add(new NotificationButton()
                {
                    Text = Resources.UI.Notifications.Reply,
                    Action = ACTION_QUICKREPLY,
                    IsReplyButton = true
                });
            }

            var message = n.Item as IMMessage;
            if(message != null)
            {
                string convDisplayName = message.Channel?.FileAs ?? message.UserUIN;
                string senderDisplayName = message.Sender?.FileAs ?? message.UserUIN;

                string convUIN = message.Channel?.PrimaryIM?.Uin;
                string senderUIN = message.Sender?.PrimaryIM?.Uin;

                ContactItem channel = message.Channel as ContactItem;
                // For channels and conferences, the header shows the owning account's name instead
                // of the conversation name.
                if (channel?.PrimaryIM is ContactIM im && (im.ContactType == IMContactType.Channel || im.ContactType == IMContactType.Conference))
                {
                    convDisplayName = channel.Folder.Account.Configuration.AccountName;
                }
                nv.Caption = senderDisplayName;

                nv.Text = message.Message.MakePlainTextFromHtml(false);
                // Attachment names follow after a blank line, one per line. For example, text "hi"
                // with a.pdf becomes "hi", an empty line, then "a.pdf". With empty text the extra
                // newline is skipped, but the name still starts with one.
                if (message.HasAttachments)
                {
                    if (!nv.Text.IsNullOrEmpty())
                    {
                        nv.Text += Environment.NewLine;
                    }
                    foreach (IAttachment attachment in message.Attachments)
                    {
                        nv.Text += Environment.NewLine + attachment.Filename;
                    }
                }

                // These keys must match the ones read in PerformAction(string, ...). Missing
                // sender or channel UINs are stored as empty strings.
                nv.ItemId = NotificationUtils.EncodeDictionary(new Dictionary<string, object>()
                {
                    { "confUID", message.Account.IMConfiguration.ConfigurationUID},
                    { "senderUniqueId", senderUIN ?? string.Empty },
                    { "channelUniqueId", convUIN ?? string.Empty },
                    { "imtype", message.IMType.ToString() },
                    { "userUIN", message.UserUIN },
                    { "thread", message.Thread }
                });
                nv.Header = new NotificationHeader()
                {
                    Id = nv.ItemId,
                    Text = convDisplayName
                };
            }

            if (Program.Settings.ShowQuickAnswerInNotification)
            {
                nv.ShowTextBox = true;
                nv.TextBoxDefaultText = Resources.UI.Notifications.TypeResponse;
            }

            // A message without a sender, or a non-IMMessage item, gets the gray user image.
            var imContact = message?.Sender;
            if(imContact != null)
            {
                var avatar = AvatarHelper.GetAvatarWithFallback(imContact, null, Program.AvatarManager);
                // A real avatar is cached under "<IMType>_<UserUIN>", while the default avatar
                // shares the "user_gray" key.
                nv.ImageKey = avatar != UIAvatar.Default ? message.IMType.ToString() + "_" + message.UserUIN : "user_gray";
                nv.Image = avatar.Image;
            }
            else
            {
                nv.Image = MailClient.Properties.Resources.user_gray;
                nv.ImageKey = "user_gray";
            }

            yield return nv;
        }
    }
}
