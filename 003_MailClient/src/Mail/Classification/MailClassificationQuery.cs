namespace MailClient.Mail.Classification;

public class MailClassificationQuery
{
}
