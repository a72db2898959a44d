namespace MailClient.Mail.Classification;

public static class MailClassificationExtensions
{
	/// <summary>The name shown for the classification in menus.</summary>
	public static string GetDisplayName(this MailClassification classification) => classification switch
	{
		MailClassification.None => "Primary",
		MailClassification.Promotions => "Promotions",
		MailClassification.Social => "Social",
		MailClassification.Updates => "Updates",
		MailClassification.Forums => "Forums",
		MailClassification.Any => "Any",
		MailClassification.Unset => string.Empty,
		_ => "Unknown",
	};

	/// <summary>The name shown for the classification, empty when there is none.</summary>
	public static string GetDisplayName(this MailClassification? classification) => classification is { } value ? value.GetDisplayName() : string.Empty;

	/// <summary>What the tab holds, for its tool tip.</summary>
	public static string GetDescription(this MailClassification classification) => classification switch
	{
		MailClassification.None => "Messages from people you know and messages that don't fit the other tabs",
		MailClassification.Promotions => "Deals, offers and other marketing messages",
		MailClassification.Social => "Messages from social networks and media sharing sites",
		MailClassification.Updates => "Notifications, confirmations, receipts, bills and statements",
		MailClassification.Forums => "Messages from online groups, discussion boards and mailing lists",
		_ => GetDisplayName(classification),
	};

	/// <summary>The position of the classification in the order the tabs are shown in.</summary>
	public static int GetNaturalOrder(this MailClassification classification) => classification switch
	{
		MailClassification.None => 0,
		MailClassification.Promotions => 1,
		MailClassification.Social => 2,
		MailClassification.Updates => 3,
		MailClassification.Forums => 4,
		MailClassification.Unknown => 5,
		MailClassification.Undefined => 6,
		MailClassification.Any => 7,
		_ => 8,
	};
}
