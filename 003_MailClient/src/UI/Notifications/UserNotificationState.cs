using System.Runtime.InteropServices;

namespace MailClient.UI.Notifications;

/// <summary>
/// Asks the system whether the user may be interrupted now: no pop-up or sound is wanted while a
/// full-screen program (a game, a video, a presentation) has the screen.
/// </summary>
public static class UserNotificationState
{
	private enum QUERY_USER_NOTIFICATION_STATE
	{
		QUNS_NOT_PRESENT = 1,
		QUNS_BUSY = 2,
		QUNS_RUNNING_D3D_FULL_SCREEN = 3,
		QUNS_PRESENTATION_MODE = 4,
		QUNS_ACCEPTS_NOTIFICATIONS = 5,
		QUNS_QUIET_TIME = 6,
		QUNS_APP = 7,
	}

	[DllImport("shell32.dll")]
	private static extern int SHQueryUserNotificationState(out QUERY_USER_NOTIFICATION_STATE state);

	/// <summary>
	/// False while a full-screen program or presentation runs; true otherwise, and whenever the
	/// system cannot tell.
	/// </summary>
	public static bool ShouldNotifyUser()
	{
		try
		{
			if (SHQueryUserNotificationState(out var state) != 0)
				return true;

			switch (state)
			{
				case QUERY_USER_NOTIFICATION_STATE.QUNS_BUSY:
				case QUERY_USER_NOTIFICATION_STATE.QUNS_RUNNING_D3D_FULL_SCREEN:
				case QUERY_USER_NOTIFICATION_STATE.QUNS_PRESENTATION_MODE:
					return false;
				default:
					return true;
			}
		}
		catch (DllNotFoundException)
		{
			return true;
		}
		catch (EntryPointNotFoundException)
		{
			return true;
		}
	}
}
