/*
 * Reuses the mail notification handler for mail just back from snooze, with its own settings and
 * display names and no forced popup.
 */
using System;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Notifications
{
	class UnsnoozedMailNotificationHandler : MailNotificationHandler
	{
		public UnsnoozedMailNotificationHandler(GUITrayIcon guiTrayIcon)
			: base(guiTrayIcon, true)
		{
		}

		public override bool IsForcedPopup
		{
			get 
			{
				return false;
			}
		}

		public override string SettingsName
		{
			get
			{
				return GetType().Name;
			}
		}

		public override string DisplayName
		{
			get
			{
				return Resources.UI.Notifications.UnsnoozedMail;
			}
		}

		public override bool IsCompatibleObject(Notification n)
		{
			if (n.Item is MailItem item
				&& !item.IsSnoozed
				&& item.EverSnoozed)
			{
				// Matches only within 30 seconds after ShowAfterDate. If it passed 20 seconds ago,
				// ShowAfterDate plus 30 seconds is still ahead of UtcNow and the mail matches. At
				// 45 seconds ago it does not.
				return item.ShowAfterDate.AddSeconds(30) >= DateTime.UtcNow;
			}

			return false;
		}
	}
}
