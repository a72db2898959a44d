using MailClient.Storage.Query;

namespace MailClient.Mail.Classification;

/// <summary>
/// Mails of one classification (tab); (MailClassification)(-1) stands for mails not classified
/// yet.
/// </summary>
public class MailClassificationQuery : QueryCondition
{
	public MailClassificationQuery(MailClassification classification)
	{
		Classification = classification;
	}

	public MailClassification Classification { get; }

	public override bool Matches(object item)
	{
		object? value = GetItemValue(item, "Classification");
		if (value == null)
			return (int)Classification == -1;
		return value is MailClassification classification ? classification == Classification : Convert.ToInt32(value) == (int)Classification;
	}
}
