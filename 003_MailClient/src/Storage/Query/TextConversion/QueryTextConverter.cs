using System.Text;
using MailClient.Categories;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Contact.Query;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Schedule.Query;
using MailClient.Utils;

namespace MailClient.Storage.Query.TextConversion;

/// <summary>
/// Turns the text typed in a search box into a query. The text is words and quoted phrases; a word may be
/// "key:value" to search one field (subject:, from:, to:, body:, location:, name:, email:, category:, text:);
/// bare words search the default condition's field ("text": all the text of an item). All words must match.
/// </summary>
public static class QueryTextConverter
{
	/// <summary>The search text cannot be made into a query.</summary>
	public class QueryConversionException : Exception
	{
		public QueryConversionException(string message)
			: base(message)
		{
		}
	}

	const int MaxFolders = 1000;

	static readonly Dictionary<(ItemType, string), string[]> fieldCache = new Dictionary<(ItemType, string), string[]>();

	/// <summary>Where the current culture comes from (keywords follow it).</summary>
	public static ICurrentCultureSource? CultureSource { get; set; }

	public static bool MailClassificationsSupported { get; set; }

	public static bool MailClassificationsEnabled { get; set; }

	/// <summary>Forgets the field lists worked out so far (after the culture or the features change).</summary>
	public static void ClearCachedValues()
	{
		lock (fieldCache)
			fieldCache.Clear();
	}

	/// <summary>Splits a text into words and quoted phrases (without their quotes); "key:value" stays one token.</summary>
	public static List<string> TokenizeText(string text)
	{
		var tokens = new List<string>();
		var current = new StringBuilder();
		bool quoted = false;
		foreach (char c in text ?? string.Empty)
		{
			if (c == '"')
				quoted = !quoted;
			else if (char.IsWhiteSpace(c) && !quoted)
			{
				if (current.Length > 0)
					tokens.Add(current.ToString());
				current.Clear();
			}
			else
				current.Append(c);
		}
		if (quoted)
			throw new QueryConversionException("A quoted phrase is not closed.");
		if (current.Length > 0)
			tokens.Add(current.ToString());
		return tokens;
	}

	/// <summary>The item fields that the given search keys stand for, for an item type.</summary>
	public static string[] GetComposedConditionByKey(string[] keys, ItemType itemType)
	{
		lock (fieldCache)
			return keys.SelectMany(key =>
			{
				var cacheKey = (itemType, key.ToLowerInvariant());
				if (!fieldCache.TryGetValue(cacheKey, out var fields))
					fieldCache[cacheKey] = fields = FieldsOf(itemType, cacheKey.Item2);
				return fields;
			}).Distinct().ToArray();
	}

	static string[] FieldsOf(ItemType itemType, string key)
	{
		bool mail = (itemType & ItemType.Mail) != 0, contact = (itemType & ItemType.Contact) != 0, schedule = (itemType & (ItemType.Event | ItemType.Task)) != 0;
		switch (key)
		{
			case "subject": return mail ? new[] { "Subject" } : schedule ? new[] { "Summary" } : new[] { "Caption" };
			case "body": return mail ? new[] { "Preview" } : schedule ? new[] { "Description" } : new[] { "Comment", "Message" };
			case "location": return new[] { "Location" };
			case "name": return contact ? new[] { "Caption", "FileAs", "FirstName", "LastName", "NickName" } : new[] { "Subject", "Summary" };
			case "email": return new[] { "Emails", "PrimaryEmailAddress" };
			case "category": return new[] { "CategoryNames" };
			case "text":
				var fields = new List<string>();
				if (mail) fields.AddRange(new[] { "Subject", "Preview", "Notes" });
				if (schedule) fields.AddRange(new[] { "Summary", "Description", "Location" });
				if (contact) fields.AddRange(new[] { "Caption", "FileAs", "Comment", "Organization", "PrimaryEmailAddress" });
				if ((itemType & ItemType.Chat) != 0) fields.Add("Message");
				if ((itemType & ItemType.Note) != 0) fields.Add("vNote");
				if ((itemType & ItemType.IndexedAttachment) != 0) fields.Add("FileName");
				return fields.ToArray();
			default: return Array.Empty<string>();
		}
	}

	/// <summary>A query that every token matches (each in any of the fields).</summary>
	public static QueryCondition TokensToSubQuery(string[] fields, IEnumerable<string> tokens) =>
		BooleanQuery.MatchAll(tokens.Select(token => (QueryCondition)BooleanQuery.MatchAny(fields.Select(field => FieldCondition(field, token)).ToArray())).ToArray());

	static QueryCondition FieldCondition(string field, string value) => field switch
	{
		"Subject" => new SubjectQuery(value),
		"Preview" => new BodyQuery(value),
		"Summary" => new SummaryQuery(value),
		"Description" => new DescriptionQuery(value),
		"Location" => new LocationQuery(value),
		"FirstName" => new FirstNameQuery(value),
		"LastName" => new LastNameQuery(value),
		"FileAs" => new FileAsQuery(value),
		"Caption" => new DisplayNameQuery(value),
		"Organization" => new OrganizationQuery(value),
		"Comment" => new CommentQuery(value),
		_ => new FieldQuery<string>(field, value, QueryMatchType.ContainsIgnoreCase),
	};

	/// <summary>The query of a search text, for an item type; bare words search the default condition's key ("text" when none).</summary>
	public static QueryCondition StringToQuery(string text, ItemType itemType, out bool noSpecialSubset) => StringToQuery(text, itemType, null, out noSpecialSubset);

	/// <param name="ignoreDefaultCondition">Set when every word names its own key, so the default condition played no part.</param>
	public static QueryCondition StringToQuery(string text, ItemType itemType, string? defaultCondition, out bool ignoreDefaultCondition)
	{
		var conditions = new List<QueryCondition>();
		ignoreDefaultCondition = true;
		foreach (var token in TokenizeText(text))
		{
			int colon = token.IndexOf(':');
			string key = colon > 0 ? token.Substring(0, colon).ToLowerInvariant() : string.Empty;
			string value = colon > 0 ? token.Substring(colon + 1) : token;
			if (key is "from" or "to" or "cc")
			{
				conditions.Add(new FuzzyMailAddressQuery(value, key == "from" ? ConversationEmailTypeFlags.SenderMask : key == "to" ? ConversationEmailTypeFlags.To : ConversationEmailTypeFlags.CC));
				continue;
			}
			if (key is "is" or "has")
			{
				conditions.Add(value.ToLowerInvariant() switch
				{
					"unread" => new NotQuery(new ItemFlagsQuery(ItemFlags.Read)),
					"read" => new ItemFlagsQuery(ItemFlags.Read),
					"flagged" => new ItemFlagsQuery(ItemFlags.Flagged),
					"attachment" or "attachments" => new ItemFlagsQuery(ItemFlags.HasAttachment),
					"note" or "notes" => new ItemFlagsQuery(ItemFlags.Note),
					"completed" => new ItemFlagsQuery(ItemFlags.Completed),
					_ => throw new QueryConversionException("Unknown condition: " + token),
				});
				continue;
			}
			var fields = key.Length > 0 ? GetComposedConditionByKey(new[] { key }, itemType) : Array.Empty<string>();
			if (fields.Length == 0)
			{
				if (key.Length > 0)
					value = token;
				fields = GetComposedConditionByKey(new[] { string.IsNullOrEmpty(defaultCondition) ? "text" : defaultCondition! }, itemType);
				ignoreDefaultCondition = false;
			}
			conditions.Add(TokensToSubQuery(fields, new[] { value }));
		}
		return BooleanQuery.MatchAll(conditions.ToArray());
	}

	/// <summary>The search text in its normal form (single spaces, phrases quoted); throws QueryConversionException when it is not valid.</summary>
	public static string CanonicalSearch(string text, ItemType itemType, CategoryManager categoryManager, string? defaultCondition = null)
	{
		StringToQuery(text, itemType, defaultCondition, out _);
		return string.Join(" ", TokenizeText(text).Select(t => t.Any(char.IsWhiteSpace) ? "\"" + t + "\"" : t));
	}

	/// <summary>The folders that a search with the given restriction looks in (at most MaxFolders; maxReached tells when more were left out).</summary>
	public static List<Folder> GetFoldersFromRestrictionType(FolderRestrictionType restriction, IEnumerable<Folder> activeFolders, IEnumerable<Folder>? customFolders, ItemType itemType, out bool maxReached)
	{
		static IEnumerable<Folder> Tree(Folder folder) => new[] { folder }.Concat(folder.Subfolders.SelectMany(Tree));
		IEnumerable<Folder> folders = restriction switch
		{
			FolderRestrictionType.CurrentFolder or FolderRestrictionType.ExactFolder => activeFolders,
			FolderRestrictionType.CurrentFolderWithSubfolders => activeFolders.SelectMany(Tree),
			FolderRestrictionType.CustomFolderSelection => customFolders ?? Enumerable.Empty<Folder>(),
			_ => activeFolders.Select(f => f.AccountFolder).Distinct().SelectMany(Tree),
		};
		var result = folders.Distinct().Where(f => itemType == ItemType.None || ((ulong)f.Type & (ulong)itemType) != 0).ToList();
		maxReached = result.Count > MaxFolders;
		return maxReached ? result.Take(MaxFolders).ToList() : result;
	}
}
