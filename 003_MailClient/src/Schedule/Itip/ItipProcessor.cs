using MailClient.Schedule.Attendee;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.VObject.CalendarComponents;
using MailClient.VObject.CalendarProperties;
using MailClient.VObject.Properties;
using TaskItem = MailClient.Storage.Application.Task.TaskItem;

namespace MailClient.Schedule.Itip;

public static class ItipProcessor
{
	/// <summary>The ways a scheduling account lets the user answer an invitation.</summary>
	[Flags]
	public enum ItipResponseOptions
	{
		None = 0,
		/// <summary>A reply goes to the organizer.</summary>
		SendReply = 1,
		/// <summary>The answer is kept without telling the organizer.</summary>
		DoNotSendReply = 2,
		/// <summary>The reply to an invitation can carry a comment.</summary>
		ReplyWithComment = 4,
		/// <summary>A participation status update can carry a comment.</summary>
		Comment = 8,
	}

	/// <summary>How a scheduling message is applied to the store.</summary>
	[Flags]
	public enum ItipProcesssingOptions
	{
		None = 0,
		/// <summary>A cancelled event or task is removed rather than kept marked cancelled.</summary>
		RemoveCancelled = 1,
	}

	public static ItipContext CreateContext(ItipStore store, string? userName, Uri userAddress, ItipContextFlags flags, Uri? onBehalfOf, bool imip)
		=> new ItipContext(store, userName, userAddress, flags, onBehalfOf, imip);

	/// <summary>
	/// The message about the event or task <paramref name="uid"/> in the calendar: its type (by the METHOD), one item
	/// for each of its components with that UID, each with the object of the store it stands for (if any).
	/// </summary>
	public static ItipMessage ProcessMessage(VObject.Calendar calendar, string uid, ItipContext context)
	{
		var type = (calendar.Method is { } method ? ((string)method).ToUpperInvariant() : "PUBLISH") switch
		{
			"PUBLISH" => ItipType.Publish,
			"REQUEST" => ItipType.Request,
			"REPLY" => ItipType.Reply,
			"ADD" => ItipType.Add,
			"CANCEL" => ItipType.Cancel,
			"REFRESH" => ItipType.Refresh,
			"COUNTER" => ItipType.Counter,
			"DECLINECOUNTER" => ItipType.Decline,
			_ => ItipType.Unsupported,
		};
		var items = new List<ItipMessageItem>();
		foreach (var component in ((VObject.Component)calendar).Components.FindAll<ScheduleComponent>())
		{
			if (component.Uid != uid || ScheduleConverter.ToScheduleObject(component) is not { } scheduleObject)
				continue;
			items.Add(new ItipMessageItem(scheduleObject) { MatchingObject = FindInStore(context.Store, uid) });
		}
		return new ItipMessage(type, uid, items) { Context = context };
	}

	/// <summary>
	/// Applies the message to the store (REQUEST/PUBLISH/ADD add or update the item, CANCEL marks it cancelled or
	/// removes it, REPLY updates the answering attendee's participation status), calling
	/// <paramref name="itemProcessingCallback"/> for each item applied, and returns the reply to send for a response
	/// action (null when none is to be sent).
	/// </summary>
	public static VObject.Calendar? UpdatingCreateResponse(ItipMessage result, ItipAction action, ItipProcesssingOptions options, Action<ItipMessageItem>? itemProcessingCallback)
	{
		var context = result.Context ?? throw new ItipException("The message has no processing context.");
		IScheduleObject? applied = null;
		foreach (var item in result.Items)
		{
			var existing = item.MatchingObject ?? FindInStore(context.Store, result.Uid);
			switch (result.Type)
			{
				case ItipType.Request:
				case ItipType.Publish:
				case ItipType.Add:
					if (IsDecline(action.Type))
					{
						applied = existing ?? item.ScheduleObject;
						break;
					}
					if (existing == null)
						AddToStore(context.Store, item.ScheduleObject);
					else
						CopyValues(item.ScheduleObject, existing);
					applied = existing ?? item.ScheduleObject;
					item.MatchingObject = applied;
					break;
				case ItipType.Cancel:
					if (existing != null)
					{
						if ((options & ItipProcesssingOptions.RemoveCancelled) != 0)
							RemoveFromStore(context.Store, existing);
						else
							SetStatus(existing, ScheduleStatus.Cancelled);
					}
					break;
				case ItipType.Reply:
					if (existing != null)
						UpdatePartStatus(existing, item.ScheduleObject.Attendees);
					break;
			}
			item.Flags |= ItipMessageItemFlags.Processed;
			itemProcessingCallback?.Invoke(item);
		}

		return applied != null && PartStatusOf(action.Type) is { } ? CreateResponse(applied, action, context) : null;
	}

	/// <summary>
	/// The REPLY to the organizer of <paramref name="scheduleObject"/>: the item with the organizer and only the
	/// user's attendee entry, whose participation status the action gives.
	/// </summary>
	public static VObject.Calendar CreateResponse(IScheduleObject scheduleObject, ItipAction action, ItipContext context)
	{
		if (scheduleObject.OrganizerAddress == null)
			throw new ItipException("The item has no organizer to reply to.");
		var calendar = scheduleObject.GetCalendar(CalendarScope.Selected);
		calendar.Method = Method.Reply;
		var address = action.CalendarUser ?? context.AttendeeAddress;
		var attendee = scheduleObject.Attendees.FirstOrDefault(a => SameAddress(a.AttendeeAddress, address))
			?? new Attendee.Attendee(context.UserName, address, AttendeeType.Person, AttendeeRole.ReqParticipant, AttendeePartStatus.NeedsAction);
		if (PartStatusOf(action.Type) is { } partStatus)
			attendee = attendee.WithPartStatus(new AttendeePartStatus(partStatus));
		if (context.OnBehalfOf != null)
			attendee = attendee.WithSentBy(context.UserAddress);
		foreach (var component in ((VObject.Component)calendar).Components.FindAll<ScheduleComponent>())
		{
			foreach (var other in component.Attendees.ToList())
				component.Properties.Remove(other);
			component.Properties.Add(ScheduleConverter.ToAttendeeProperty(attendee));
			// A reply carries no alarm of the user's.
			foreach (var alarm in component.Components.Where(c => c.Name == "VALARM").ToList())
				component.Components.Remove(alarm);
		}
		return calendar;
	}

	private static bool IsDecline(ItipActionType type) => type is ItipActionType.ResponseDecline or ItipActionType.ParticipantDeclined;

	private static StandardAttendeePartStatus? PartStatusOf(ItipActionType type) => type switch
	{
		ItipActionType.ResponseAccept or ItipActionType.ParticipantAccepted => StandardAttendeePartStatus.Accepted,
		ItipActionType.ResponseDecline or ItipActionType.ParticipantDeclined or ItipActionType.ClientCancelDecline => StandardAttendeePartStatus.Declined,
		ItipActionType.ResponseTentative or ItipActionType.TentativelyAccepted => StandardAttendeePartStatus.Tentative,
		ItipActionType.StatusCompleted => StandardAttendeePartStatus.Completed,
		ItipActionType.StatusInProcess => StandardAttendeePartStatus.InProcess,
		_ => null,
	};

	private static bool SameAddress(Uri? a, Uri? b)
		=> a != null && b != null && string.Equals(a.OriginalString.Trim(), b.OriginalString.Trim(), StringComparison.OrdinalIgnoreCase);

	internal static IScheduleObject? FindInStore(ItipStore store, string uid) => store.ItemType == ItemType.Task
		? store.Folder.TaskItems.FindItemByComponentUid(uid)
		: store.Folder.EventItems.FindItemByComponentUid(uid);

	private static void AddToStore(ItipStore store, IScheduleObject scheduleObject)
	{
		if (scheduleObject is TaskItem task && store.ItemType == ItemType.Task)
			store.Folder.TaskItems.Add(task);
		else if (scheduleObject is EventItem evnt && store.ItemType == ItemType.Event)
			store.Folder.EventItems.Add(evnt);
		else
			throw new ItipException("The scheduled object does not fit the store.");
	}

	private static void RemoveFromStore(ItipStore store, IScheduleObject scheduleObject)
	{
		if (scheduleObject is TaskItem task)
			store.Folder.TaskItems.Remove(task);
		else if (scheduleObject is EventItem evnt)
			store.Folder.EventItems.Remove(evnt);
	}

	private static void SetStatus(IScheduleObject scheduleObject, ScheduleStatus status)
	{
		if (scheduleObject is EventItem evnt)
			evnt.Status = status;
		else if (scheduleObject is TaskItem task)
			task.Status = status;
	}

	/// <summary>The organizer's new version of an item replaces the values of the stored one.</summary>
	private static void CopyValues(IScheduleObject source, IScheduleObject target)
	{
		if (target is EventItem evnt && source is EventItem from)
		{
			evnt.BeginUpdate();
			Copy(from, evnt);
			evnt.OnlineMeetingUri = from.OnlineMeetingUri;
			evnt.EndUpdate();
		}
		else if (target is TaskItem task && source is TaskItem fromTask)
		{
			task.BeginUpdate();
			Copy(fromTask, task);
			task.EndUpdate();
		}
	}

	private static void Copy<T>(Storage.Application.Schedule.ScheduleItem<T> from, Storage.Application.Schedule.ScheduleItem<T> to) where T : Storage.Application.Schedule.ScheduleItem<T>
	{
		to.Summary = from.Summary;
		to.Description = from.Description;
		to.Location = from.Location;
		to.Start = from.Start;
		to.StartTimeZone = from.StartTimeZone;
		to.End = from.End;
		to.EndTimeZone = from.EndTimeZone;
		to.Status = from.Status;
		to.OrganizerAddress = from.OrganizerAddress;
		to.OrganizerDisplayName = from.OrganizerDisplayName;
		to.OrganizerSentBy = from.OrganizerSentBy;
		to.Attendees.Clear();
		foreach (var attendee in from.Attendees)
			to.Attendees.Add(attendee);
	}

	/// <summary>An attendee's REPLY sets that attendee's participation status in the stored item.</summary>
	private static void UpdatePartStatus(IScheduleObject target, IEnumerable<Attendee.Attendee> replied)
	{
		target.BeginUpdate();
		foreach (var answer in replied)
		{
			for (int i = 0; i < target.Attendees.Count; i++)
			{
				if (SameAddress(target.Attendees[i].AttendeeAddress, answer.AttendeeAddress))
					target.Attendees[i] = target.Attendees[i].WithPartStatus(answer.PartStatus);
			}
		}
		target.EndUpdate();
	}
}
