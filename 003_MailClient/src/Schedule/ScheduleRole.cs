using MailClient.Accounts;
using MailClient.Schedule.Task;
using MailClient.Storage.Application;

namespace MailClient.Schedule;

/// <summary>
/// The user's part in an event or a task that is not stored yet (or is given as its data): which
/// scheduling account is the user's, and whether the user organizes it or attends it.
/// </summary>
public static class ScheduleRole
{
	/// <summary>
	/// The scheduling account the item belongs to: the account of the item's folder, else the
	/// account of <paramref name="folder"/>; null when neither schedules.
	/// </summary>
	public static ISchedulingAccount? GetSuitableScheduleAccount(Folder? folder, IScheduleObject? item)
	{
		return item?.Folder?.Account as ISchedulingAccount ?? folder?.Account as ISchedulingAccount;
	}

	/// <summary>
	/// The user's role in the item: none without a scheduling account; the organizer when nobody
	/// else organizes it; else an attendee (with the attendee entry of the user, when listed).
	/// </summary>
	public static ScheduleUserRole GetScheduleUserRole(this IScheduleObject? item, out ISchedulingAccount? account, out Attendee.Attendee? attendee)
	{
		account = item?.Folder?.Account as ISchedulingAccount;
		attendee = null;
		if (item == null || account == null)
			return ScheduleUserRole.None;

		Uri? own = item.Folder != null ? account.GetPrimaryUserAddress(item.Folder) : null;
		if (item.OrganizerAddress == null || item.Attendees.Count == 0)
			return ScheduleUserRole.Organizer;
		if (own != null && Equals(item.OrganizerAddress, own))
			return ScheduleUserRole.Organizer;

		attendee = own == null ? null : item.Attendees.FirstOrDefault(a => Equals(a.AttendeeAddress, own));
		return ScheduleUserRole.Attendee;
	}

	/// <summary>The status of the task for the user.</summary>
	public static ScheduleStatus GetUserStatus(this ITask task)
	{
		return task.Status;
	}
}
