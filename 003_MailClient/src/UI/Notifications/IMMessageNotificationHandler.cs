/*
 * Filters which IM messages raise a chat message notification and sets the defaults. The
 * ChatMessageNotificationHandler base does the rest.
 */
using MailClient.Accounts;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application;
using MailClient.Storage.Application.IM;
using System;
using System.Linq;

namespace MailClient.UI.Notifications
{
	public class IMMessageNotificationHandler : ChatMessageNotificationHandler
	{
		public override bool DefaultShowPopup
		{
			get
			{
				return true;
			}
		}

		public override bool DefaultPlaySound
		{
			get
			{
				return true;
			}
		}

		public override bool DefaultShowNotifyIcon
		{
			get
			{
				return true;
			}
		}

		public override string DefaultSoundPath
		{
			get { return "ChatMessage.wav"; }
		}

		public override string DisplayName
		{
			get { return MailClient.Resources.UI.Notifications.IMMessage; }
		}

		/// <summary>
		/// The checks run in order. A topic change by someone else always notifies. Channel and
		/// group chats and IMContactType_size never do. An empty message without attachments does
		/// not. A thread message needs its thread set to notify all, and a thread that is not found
		/// blocks it. Last, the channel's primary IM must be set to notify all, and a missing one
		/// gives false.
		/// </summary>
		protected override bool IsCompatibleMessage(IIMMessage message, IIMAccount account)
		{	
			ContactIM toIm = message.Channel?.PrimaryIM;

			if (message.Flags.HasFlag(IMFlags.IMPacket_TopicChanged) && !message.Flags.HasFlag(IMFlags.IMPacket_IsMyself))
				return true;

			if (toIm?.ContactType is IMContactType.IMContactType_Chanell or IMContactType.IMContactType_Group or IMContactType.IMContactType_size)
				return false;

			if (message.Message.IsNullOrEmpty() && message.Attachments.Count == 0)
				return false;

			bool send_notification = true;
			if (!string.IsNullOrEmpty(message.Thread))
			{
				var thread = account.GetHomeSet(FolderType.IM).First().IMItems.FindItemByUniqueId(message.Thread);
				send_notification = thread?.ThreadInfo?.Subscription == ChatNotificationsType.Chat_Notify_ALL;
			}

			return toIm?.Subscription == ChatNotificationsType.Chat_Notify_ALL && send_notification;
		}
	}
}
