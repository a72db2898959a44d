using System.Drawing;

namespace MailClient.Storage.Application;

/// <summary>
/// An item of the to-do list (a task, an event, a contact's birthday or a flagged mail).
/// </summary>
public interface ITodoItem
{
	string Summary { get; }

	/// <summary>When the item is due (local time), or MinValue.</summary>
	DateTime Due { get; }

	/// <summary>The exclusive end of the item's time span, or MinValue for a single point in time.</summary>
	DateTime Date2 { get; }

	/// <summary>Whether Due is a day without a time.</summary>
	bool DateOnly { get; }

	bool IsCompleted { get; set; }

	/// <summary>The color that the item's text is shown in.</summary>
	Color PrimaryCategoryColor { get; }
}
