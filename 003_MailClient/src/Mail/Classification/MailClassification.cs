namespace MailClient.Mail.Classification;

/// <summary>The tab a message is sorted into. None is the primary tab.</summary>
public enum MailClassification
{
	None,
	Promotions,
	Social,
	Updates,
	Forums,
	Unknown,
	Undefined,
	Any,
	Unset = -1
}
