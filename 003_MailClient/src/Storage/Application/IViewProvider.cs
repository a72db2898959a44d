using MailClient.Common.UI;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Query;
using MailClient.UI;

namespace MailClient.Storage.Application;

/// <summary>
/// Something that views of items can be made of: a folder, a filtered folder or several folders together.
/// </summary>
public interface IViewProvider
{
	/// <summary>Changes whenever the items that views of this provider show may have changed.</summary>
	object ViewVersionId { get; }

	event EventHandler ViewVersionIdChanged;

	/// <summary>The items of a kind that the provider holds, unordered.</summary>
	IEnumerable<T> GetViewItems<T>() where T : StoredItem;

	ItemView<MailItem> CreateMailView(IUIDispatcher dispatcher, CancellationToken cancellationToken, ViewModifiers? viewModifiers = null, SortField[]? sortFields = null);

	ItemView<ConversationItem> CreateConversationView(IUIDispatcher dispatcher, CancellationToken cancellationToken, ViewModifiers? viewModifiers = null, SortField[]? sortFields = null);

	ItemView<ContactItem> CreateContactView(IUIDispatcher dispatcher, CancellationToken cancellationToken, SortField[]? sortFields = null);

	ItemView<EventItem> CreateEventView(IUIDispatcher dispatcher, CancellationToken cancellationToken, IEnumerable<TimeInterval>? intervals = null, params SortField[] sortFields);

	ItemView<TaskItem> CreateTaskView(IUIDispatcher dispatcher, CancellationToken cancellationToken, IEnumerable<TimeInterval>? intervals, int maxOccurrences, SortField[]? sortFields = null);

	ItemView<IMMessage> CreateChatMessageView(IUIDispatcher dispatcher, CancellationToken cancellationToken);
}
