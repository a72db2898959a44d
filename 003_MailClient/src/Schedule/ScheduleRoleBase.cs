using MailClient.Accounts;
using MailClient.Schedule.Event;

namespace MailClient.Schedule;

/// <summary>
/// What the user may do in an event according to the scheduling account.
/// </summary>
public static class ScheduleRoleBase
{
	/// <summary>
	/// Whether the user may propose another time for the event: the account must support counter
	/// proposals and the event must be organized by someone else.
	/// </summary>
	public static bool CanCounterPropose(IEvent evnt, ISchedulingAccount? account)
	{
		if (account == null || !account.SupportsCounterProposal)
			return false;
		return evnt.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Attendee;
	}
}
