namespace MailClient.Mail.Classification;

public class MailClassification
{
}
