namespace MailClient.Mail.Classification;

public interface IMailClassifier
{
}
