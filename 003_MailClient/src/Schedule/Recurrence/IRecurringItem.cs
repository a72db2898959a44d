namespace MailClient.Schedule.Recurrence;

/// <summary>
/// An item that can recur (a task or an event); a single occurrence refers to its parent.
/// </summary>
public interface IRecurringItem
{
	/// <summary>
	/// The rule of the recurrence, or null when the item does not recur.
	/// </summary>
	RecurrenceRule? Recurrence { get; }
}
