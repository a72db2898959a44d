/*
 * Maps each OnlineStatus value to its localized display text from the IM_base resources, through
 * one shared instance. Values without a case fall back to the Offline text.
 */
using MailClient.Resources.IM;

namespace MailClient.IM
{
	public sealed class OnlineStatusLocalizer : IOnlineStatusLocalizer
	{
		public string GetLocalizedOnlineStatus(OnlineStatus status)
		{
			switch (status)
			{
				case OnlineStatus.Offline:
					return IM_base.Offline;
				case OnlineStatus.NotAuthorized:
					return IM_base.NotAuthorized;
				case OnlineStatus.Callout:
					return IM_base.CallOut;
				case OnlineStatus.DoNotDisturb:
					return IM_base.DoNotDisturb;
				case OnlineStatus.NotAvailable:
					return IM_base.NotAvailable;
				case OnlineStatus.Away:
					return IM_base.Away;
				case OnlineStatus.Online:
					return IM_base.Online;
				case OnlineStatus.FreeForChat:
					return IM_base.FreeForChat;
				default:
					return IM_base.Offline;
			}
		}

		private OnlineStatusLocalizer()
		{
		}

		/// <summary>
		/// Since the constructor is private, this is the only instance; it holds no state.
		/// </summary>
		public static OnlineStatusLocalizer Instance { get; } = new OnlineStatusLocalizer();
	}
}
