/*
 * Narrows the IM status handler to one online status, fixed at construction. Only changes to that
 * status match, and the display name names it.
 */
using MailClient.Accounts;
using MailClient.IM;

namespace MailClient.UI.Notifications
{
	public class IMParticularStatusNotificationHandler : IMStatusNotificationHandler
	{
		OnlineStatus status;

		public override string DisplayName
		{
			get { return string.Format(Resources.UI.Notifications.IMStatusChangeTo, OnlineStatusLocalizer.Instance.GetLocalizedOnlineStatus(status)); }
		}

		public override bool IsCompatibleObject(Notification n)
		{
			var statusE = n.Item as IMContactAndStatusEventArgs;
			return statusE is not null && statusE.Status.Status == status;
		}

		internal IMParticularStatusNotificationHandler(OnlineStatus status) : base() => this.status = status;
	}
}
