namespace MailClient.Mail.Classification;

/// <summary>Sorts incoming messages into the classification tabs.</summary>
public interface IMailClassifier
{
	MailClassification Classify(IMailEnvelope envelope, MailHeaderDictionary headers);
}
