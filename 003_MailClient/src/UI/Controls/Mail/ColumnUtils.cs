using MailClient.Storage.Query;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// Helpers for the columns of the mail lists.
/// </summary>
public static class ColumnUtils
{
	private static readonly string[] dateFields = { "ReceivedDate", "DateSent", "Date", "SentDate", "ShowAfterDate", "DeliveredDate" };

	/// <summary>
	/// Whether a mail list sorted by these fields selects its first row when it is shown: the
	/// newest mails are on top unless the list is sorted by a date in ascending order (then the
	/// newest, last row is selected).
	/// </summary>
	public static bool MailShouldSelectFirst(SortField[]? sortFields)
	{
		SortField? primary = sortFields?.FirstOrDefault();
		if (primary == null)
			return true;
		bool isDate = dateFields.Any(f => string.Equals(f, primary.Name, StringComparison.OrdinalIgnoreCase));
		return !(isDate && primary.Order == SortField.SortOrder.ASC);
	}
}
