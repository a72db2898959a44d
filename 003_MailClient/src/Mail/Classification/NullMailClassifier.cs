namespace MailClient.Mail.Classification;

/// <summary>The classifier used when classification is off: every message stays primary.</summary>
public class NullMailClassifier : IMailClassifier
{
	public MailClassification Classify(IMailEnvelope envelope, MailHeaderDictionary headers) => MailClassification.None;
}
