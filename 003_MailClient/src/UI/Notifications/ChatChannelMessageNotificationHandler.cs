/*
 * Chat notification handler for channel and conference messages, with popup, sound and notify icon
 * all off by default. It narrows the base filter: a message qualifies only when its conversation
 * is a channel or conference subscribed to all notifications. A threaded message must also have
 * its thread subscribed to all.
 */
using MailClient.Accounts;
using MailClient.Contact;
using System.Linq;

namespace MailClient.UI.Notifications
{
    public class ChatChannelMessageNotificationHandler : ChatMessageNotificationHandler, IAllowNotifyIcon
    {
        public override bool DefaultShowPopup
        {
            get { return false; }
        }

        public override bool DefaultPlaySound
        {
            get { return false; }
        }

        public override bool DefaultShowNotifyIcon
        {
            get { return false; }
        }

        public override string DefaultSoundPath
        {
            get { return "ChatMessage.wav"; }
        }

        public override string DisplayName
        {
            get { return Resources.UI.Notifications.ChatChannelMessage; }
        }

        protected override bool IsCompatibleMessage(MailClient.IM.IIMMessage message, MailClient.Accounts.IIMAccount account)
        {
            var im = message.Channel?.PrimaryIM;
            if (im == null || im.ContactType != IMContactType.Channel && im.ContactType != IMContactType.Conference && im.ContactType != IMContactType.Channel)
            {
                return false;
            }
            bool threadSubscribed = true;
            // A message without a thread counts as subscribed. Otherwise the first chat home set
            // is searched by the thread id. A missing item or missing thread info makes the
            // comparison false, so the message does not notify.
            if (!string.IsNullOrEmpty(message.Thread))
            {
                //check if chat thread is unsubscribed
                var threadInfo = account.GetHomeSet(Storage.Application.FolderType.Chat).First().IMItems.FindItemByUniqueId(message.Thread);
                threadSubscribed = threadInfo?.ThreadInfo?.Subscription == ChatNotificationsType.All;
            }
            return im.Subscription == ChatNotificationsType.All && threadSubscribed;
        }
    }
}
