namespace MailClient.Mail.Classification;

public class SimpleMailClassifier
{
}
