using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Task.Query;

namespace MailClient.UI.Controls.RightSpine;

public partial class ControlSidebarBoxToDo
{
	/// <summary>The days of upcoming events shown until the user picks another length (a week and today).</summary>
	private const int defaultWindowLength = 8;

	/// <summary>The days of upcoming birthdays shown until the user picks another length.</summary>
	private const int defaultBirthdayWindowLength = 8;

	/// <summary>The days of tasks shown until the user picks another length (int.MaxValue: all tasks).</summary>
	private const int defaultTaskWindowLength = int.MaxValue;

	/// <summary>The order of the tasks in their views: the to-do order (overdue, due dates, no date).</summary>
	private static readonly SortField[] taskSortFields = { TaskSort.TodoSort };

	/// <summary>The order of the flagged mails in their views: the newest first.</summary>
	private static readonly SortField[] mailSortFields = { MailSort.ReceivedDate.ReverseDirection() };

	/// <summary>
	/// What the list is loaded for: the search text, the day taken as today, and which items are
	/// shown (flagged mails, and the days of birthdays, events and tasks; a negative or zero
	/// length hides them). Two equal filters load the same list.
	/// </summary>
	private sealed class FilterRepresentation : IEquatable<FilterRepresentation>
	{
		public FilterRepresentation(string filter, DateTime today, bool showMails, int birthdayWindowLength, int eventWindowLength, int taskWindowLength)
		{
			Filter = filter;
			Today = today;
			ShowMails = showMails;
			BirthdayWindowLength = birthdayWindowLength;
			EventWindowLength = eventWindowLength;
			TaskWindowLength = taskWindowLength;
		}

		public string Filter { get; }

		public DateTime Today { get; }

		public bool ShowMails { get; }

		public int BirthdayWindowLength { get; }

		public int EventWindowLength { get; }

		public int TaskWindowLength { get; }

		public bool Equals(FilterRepresentation? other)
			=> other is not null && Filter == other.Filter && Today == other.Today && ShowMails == other.ShowMails
				&& BirthdayWindowLength == other.BirthdayWindowLength && EventWindowLength == other.EventWindowLength && TaskWindowLength == other.TaskWindowLength;

		public override bool Equals(object? obj) => Equals(obj as FilterRepresentation);

		public override int GetHashCode() => (Filter ?? string.Empty).GetHashCode() ^ Today.GetHashCode() ^ (BirthdayWindowLength * 31 + EventWindowLength * 17 + TaskWindowLength);
	}
}
