/*
 * Reuses the scheduled-object reminder handler for reminders of scheduled mail and watch-for-reply
 * items, under its own display name.
 */
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Notifications
{
	class WatchForReplyNotificationHandler : ScheduleObjectReminderNotificationHandler
	{
		public override string DisplayName
		{
			get
			{
				return Resources.UI.Notifications.WatchForReply;
			}
		}

		public override bool IsCompatibleObject(Notification n)
		{
			// The content type is checked first. The pattern then binds ri, and only the
			// ScheduledMail and WatchForReply reminder types match.
			if (n.IsContentOfType(typeof(ReminderItem)))
			{
				if (n.Item is ReminderItem ri)
				{
					return ri.ReminderType == ReminderType.ScheduledMail || ri.ReminderType == ReminderType.WatchForReply;
				}
			}

			return false;
		}
	}
}
