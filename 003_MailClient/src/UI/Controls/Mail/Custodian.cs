using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// Answers the queries of the mail lists: the query is run over the store and its answer is
/// handed back in a wrapper of the handled results.
/// </summary>
public static class Custodian
{
	/// <summary>
	/// Runs the query and keeps its whole result (the mails with their query data).
	/// </summary>
	public static IQueryHandlerWrapper<GetMailsQuery.Result> AskForRetain(GetMailsQuery query)
	{
		return new Answer<GetMailsQuery.Result>(new[] { query.Execute() });
	}

	/// <summary>
	/// Runs the query and returns the mails it found. With retainUi the answer is kept for the
	/// user interface (the mails stay loaded).
	/// </summary>
	public static IQueryHandlerWrapper<MailItem> Ask(GetMailsQuery query, bool retainUi = true)
	{
		return new Answer<MailItem>(query.Execute().MailItems);
	}

	private sealed class Answer<T> : IQueryHandlerWrapper<T>
	{
		public Answer(IEnumerable<T> handled)
		{
			Handled = handled.ToList();
		}

		public IEnumerable<T> Handled { get; }
	}
}
