using MailClient.Accounts.OnlineMeeting;
using MailClient.Protocols.OnlineMeeting.OnlineMeetingManager;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;

namespace MailClient.Abstractions.UI.Schedule;

/// <summary>Calendar and task operations shared by the program's windows.</summary>
public static class CommonOperations
{
	/// <summary>The properties of an event or task whose change the attendees must be told about.</summary>
	private static readonly HashSet<string> ScheduleProperties = new HashSet<string>(StringComparer.Ordinal)
	{
		"Start", "End", "StartTimeZone", "EndTimeZone", "Location", "Summary", "Recurrence", "Attendees", "OrganizerAddress", "Status", "OnlineMeetingUri",
	};

	/// <summary>
	/// The online meeting providers a meeting of the folder can use, with the name to show: the
	/// folder's account when it offers meetings, then the configured services (with the user's
	/// name when a service is set up more than once).
	/// </summary>
	public static Dictionary<IOnlineMeetingProvider, string> GetOnlineMeetingProvidersForFolder(IOnlineMeetingManager onlineMeetingManager, Folder? folder)
	{
		var result = new Dictionary<IOnlineMeetingProvider, string>();
		if (folder?.Account is IOnlineMeetingProvider { SupportsOnlineMeeting: true, OnlineMeetingEnabled: true } accountProvider)
			result[accountProvider] = accountProvider.OnlineMeetingProviderName;
		var providers = onlineMeetingManager.GetOnlineMeetingProviders().Where(p => p.SupportsOnlineMeeting && p.OnlineMeetingEnabled).ToList();
		foreach (var group in providers.GroupBy(p => p.GetType()))
		{
			bool several = group.Count() > 1;
			foreach (var provider in group)
			{
				if (!result.ContainsKey(provider))
					result[provider] = several ? provider.OnlineMeetingProviderNameWithUsername : provider.OnlineMeetingProviderName;
			}
		}
		return result;
	}

	/// <summary>Whether the changed properties are ones the attendees must be told about.</summary>
	public static bool IsRelevantScheduleChange(IReadOnlyList<string> propertyNames)
	{
		return propertyNames.Any(ScheduleProperties.Contains);
	}

	/// <summary>When the reminder of a new task is due: today at the folder's reminder time; null when the folder sets none.</summary>
	public static DateTime? CalculateReminderAdvance(TimeSpan? reminderAdvance)
	{
		if (reminderAdvance == null || reminderAdvance.Value < TimeSpan.Zero)
			return null;
		return DateTime.Today.Add(reminderAdvance.Value);
	}

	/// <summary>A copy of the event or task stored in the folder.</summary>
	public static TScheduleObject CreateCopy<TScheduleObject>(TScheduleObject scheduleObject, Folder folder)
		where TScheduleObject : ScheduleItem<TScheduleObject>, MailClient.UI.Schedule.IItemCreation<TScheduleObject, MailClient.Storage.Schedule.Data.IScheduleRepositoryItem>, new()
	{
		var copy = (TScheduleObject)scheduleObject.CloneItem();
		folder.GetItems<TScheduleObject>().Add(copy);
		return copy;
	}

	/// <summary>
	/// A single (not recurring) copy of the event or task, e.g. of one occurrence of a series,
	/// stored in the folder.
	/// </summary>
	public static TScheduleObject CreateNonrecurring<TScheduleObject>(TScheduleObject scheduleObject, Folder folder)
		where TScheduleObject : ScheduleItem<TScheduleObject>, MailClient.UI.Schedule.IItemCreation<TScheduleObject, MailClient.Storage.Schedule.Data.IScheduleRepositoryItem>, new()
	{
		var copy = scheduleObject.CloneAsSingle();
		folder.GetItems<TScheduleObject>().Add(copy);
		return copy;
	}

	/// <summary>Moves the event or task in time: its start and end by the same difference.</summary>
	public static void TimeShiftScheduleObject<TScheduleObject>(TScheduleObject scheduleObject, TimeSpan timeDiff)
		where TScheduleObject : ScheduleItem<TScheduleObject>, MailClient.UI.Schedule.IItemCreation<TScheduleObject, MailClient.Storage.Schedule.Data.IScheduleRepositoryItem>, new()
	{
		scheduleObject.BeginUpdate();
		scheduleObject.Start += timeDiff;
		scheduleObject.End += timeDiff;
		scheduleObject.EndUpdate();
	}

	/// <summary>
	/// Makes an online meeting with the provider for the event: the event gets the meeting's
	/// address and a link to join it at the end of its (HTML) description. A meeting property that
	/// the options ask for and the provider does not offer is an error; so is a provider's failure.
	/// </summary>
	/// <returns>What the provider gave (its <see cref="InstantMeetingResult.ErrorMessage"/> tells why no meeting was made).</returns>
	public static async Task<InstantMeetingResult> ScheduleOnlineMeeting(EventItem eventItem, Folder? folder, IOnlineMeetingProvider provider, MailClient.Schedule.OnlineMeeting.OnlineMeetingOptions onlineMeetingOptions, CancellationToken cancellationToken)
	{
		var requested = onlineMeetingOptions.OnlineMeetingProperties & ~MailClient.Schedule.OnlineMeeting.OnlineMeetingProperties.InstantMeetingCreation;
		var unsupported = requested & ~provider.OnlineMeetingProperties;
		if (unsupported != MailClient.Schedule.OnlineMeeting.OnlineMeetingProperties.None)
			return new InstantMeetingResult(null, provider.OnlineMeetingProviderNameWithUsername + ": " + unsupported);

		var result = await provider.ScheduleInstantMeetingAsync(cancellationToken).ConfigureAwait(false);
		if (result.Uri == null)
			return result;

		eventItem.BeginUpdate();
		eventItem.OnlineMeetingUri = result.Uri;
		string link = System.Net.WebUtility.HtmlEncode(result.Uri.AbsoluteUri);
		eventItem.Description += "<p><a href=\"" + link + "\">" + System.Net.WebUtility.HtmlEncode(MailClient.Resources.UI.Controls_base.JoinOnlineMeeting) + "</a></p>";
		eventItem.EndUpdate();
		return result;
	}

	/// <summary>
	/// The calendars whose free/busy times the preview of an invitation shows (when the option
	/// does not take the folders selected in the main window): those that keep the invitation's
	/// events; null when the events are in no calendar yet.
	/// </summary>
	public static IViewProvider? GetFoldersForImipFreeBusy(MailClient.Schedule.Itip.ItipMessage result, MailClient.UI.Controls.Calendar.CalendarsInIMIPPreview option)
	{
		var folders = result.Items.Select(i => (i.MatchingObject as StoredItem)?.Folder).OfType<Folder>().Distinct().ToList();
		if (folders.Count == 0)
			return null;
		if (folders.Count == 1)
			return folders[0];
		var provider = new MailClient.Storage.Schedule.Query.AggregatedViewProvider(MailClient.Program.AccountManager);
		foreach (var folder in folders)
			provider.Add(folder, false);
		return provider;
	}
}
