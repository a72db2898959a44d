/*
 * Defines nine IM status handlers, one per online status. Each passes its status to
 * IMParticularStatusNotificationHandler and sets the popup, sound and notify icon defaults to
 * false. SettingsName is the runtime type name, so each class keeps its own settings, and one
 * status can be switched on without the others.
 */
using MailClient.IM;

namespace MailClient.UI.Notifications
{
	public class IMAwayStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		/// <summary>
		/// IsCompatibleObject compares incoming status changes against the status passed here.
		/// </summary>
		public IMAwayStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_AWAY)
		{
		}

		/// <summary>
		/// All three defaults are false here and in every class below, whereas the base class
		/// defaults popup and sound to true.
		/// </summary>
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
	}

	public class IMCallOutStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMCallOutStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_CALL_OUT)
		{
		}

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
	}

	public class IMDoNotDisturbStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMDoNotDisturbStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_DND)
		{
		}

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
	}

	public class IMFreeForChatStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMFreeForChatStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_FFC)
		{
		}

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
	}

	public class IMNotAuthorizedStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMNotAuthorizedStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_NOTAUTHORIZED)
		{
		}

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
	}

	public class IMNotAvailableStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMNotAvailableStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_NA)
		{
		}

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
	}

	public class IMOfflineStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMOfflineStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_OFFLINE)
		{
		}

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
	}

	public class IMOnlineStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMOnlineStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_ONLINE)
		{
		}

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
	}

	public class IMUnknownStatusNotificationHandler : IMParticularStatusNotificationHandler
	{
		public IMUnknownStatusNotificationHandler() : base(OnlineStatus.ONLINE_STATUS_UNKNOWN)
		{
		}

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
	}
}
