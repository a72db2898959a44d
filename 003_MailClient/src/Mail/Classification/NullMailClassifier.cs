namespace MailClient.Mail.Classification;

public class NullMailClassifier
{
}
