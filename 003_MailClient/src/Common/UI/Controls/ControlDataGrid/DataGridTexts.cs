namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// The captions the grid writes itself (group names of the date and size intervals, the rows it
/// adds). The application's resource classes hold no strings for them yet.
/// </summary>
internal static class DataGridTexts
{
	public const string NoDate = "No date";
	public const string Overdue = "Overdue";
	public const string Older = "Older";
	public const string LastMonth = "Last month";
	public const string EarlierThisMonth = "Earlier this month";
	public const string LastWeek = "Last week";
	public const string EarlierThisWeek = "Earlier this week";
	public const string Yesterday = "Yesterday";
	public const string Today = "Today";
	public const string Tomorrow = "Tomorrow";
	public const string LaterThisWeek = "Later this week";
	public const string NextWeek = "Next week";
	public const string Later = "Later";
	public const string Future = "Future";
	public const string SizeTiny = "Tiny (< 10 KB)";
	public const string SizeSmall = "Small (10 - 100 KB)";
	public const string SizeMedium = "Medium (100 KB - 1 MB)";
	public const string SizeLarge = "Large (1 - 5 MB)";
	public const string SizeHuge = "Huge (> 5 MB)";
	public const string NoItems = "There are no items to show.";
	public const string AddNewItem = "Click here to add a new item";
	public const string LoadMore = "Load more";
	public const string Loading = "Loading...";
	public const string SelectAll = "Select all";
	public const string Empty = "(none)";
}
