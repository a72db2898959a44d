using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.Storage.Query;

/// <summary>
/// Asks for the mails of a folder (given by a FolderQueryCondition) that meet the other conditions,
/// sorted by a field and limited in number.
/// </summary>
public class GetMailsQuery
{
	public class Result
	{
		public Result(IReadOnlyList<MailItem> mailItems)
		{
			MailItems = mailItems;
		}

		public IReadOnlyList<MailItem> MailItems { get; }
	}

	public List<QueryCondition?> ExtraConditions { get; set; } = new List<QueryCondition?>();

	/// <summary>The field to sort by ("DateSent" sorts by the received date).</summary>
	public string SortProperty { get; set; } = "DateSent";

	public SortOrder SortOrder { get; set; } = SortOrder.Ascending;

	/// <summary>The most mails to return (0 or less: all).</summary>
	public int Limit { get; set; }

	/// <summary>Runs the query over the folder it names.</summary>
	public Result Execute()
	{
		var conditions = ExtraConditions.OfType<QueryCondition>().ToList();
		var folder = conditions.OfType<FolderQueryCondition>().Select(c => c.Value).FirstOrDefault(f => f != null);
		IEnumerable<MailItem> mails = folder?.GetViewItems<MailItem>() ?? Enumerable.Empty<MailItem>();
		mails = mails.Where(m => conditions.All(c => c is FolderQueryCondition || c.Matches(m)));
		var field = new SortField(SortProperty == "DateSent" ? nameof(MailItem.ReceivedDate) : SortProperty, SortOrder == SortOrder.Descending ? SortField.SortOrder.DESC : SortField.SortOrder.ASC);
		mails = new OrderModifier(field).Apply(mails);
		return new Result((Limit > 0 ? mails.Take(Limit) : mails).ToList());
	}
}
