using MailClient.Accounts.OnlineMeeting;
using MailClient.Protocols.OnlineMeeting.OnlineMeetingManager;
using MailClient.Storage.Application;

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
}
