using MailClient.IM;
using MailClient.Contact;
using MailClient.UI;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// Suggests the contacts of a chat account's contact folder (of some chat types) whose name starts with a text,
/// for the @mention and #channel pop-ups; with a channel set, only the channel's members are suggested.
/// </summary>
public class ChatContactSuggestionProvider
{
	public ChatContactSuggestionProvider(Folder contactFolder, IMContactType? imTypes = null, IOnlineStatusLocalizer? statuses = null)
	{
		ContactFolder = contactFolder;
		IMTypes = imTypes;
		Statuses = statuses;
	}

	public Folder ContactFolder { get; }

	/// <summary>The chat types to suggest, or null for all.</summary>
	public IMContactType? IMTypes { get; }

	/// <summary>Names the online status shown beside a suggestion.</summary>
	public IOnlineStatusLocalizer? Statuses { get; }

	/// <summary>The channel whose members are suggested, or null for every contact.</summary>
	public ContactItem? Channel { get; set; }

	bool IsOfTypes(object? type) => type is Enum t && IMTypes is Enum types && (Convert.ToUInt64(t) & Convert.ToUInt64(types)) != 0;

	public IEnumerable<ContactItem> GetSuggestions(string text)
	{
		var members = Channel?.URIs.Select(u => MailClient.Storage.Query.QueryCondition.GetFieldValue(u, "Url")?.ToString()).OfType<string>().ToList();
		return ContactFolder.GetViewItems<ContactItem>()
			.Where(c => IMTypes == null || c.InstantMessengers.Any(im => IsOfTypes(MailClient.Storage.Query.QueryCondition.GetFieldValue(im, "IMType"))))
			.Where(c => members == null || members.Contains(c.ComponentUid))
			.Where(c => string.IsNullOrEmpty(text) || c.Caption.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
			.OrderBy(c => c.Caption, StringComparer.CurrentCultureIgnoreCase)
			.ToList();
	}
}
