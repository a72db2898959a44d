namespace MailClient.UI.Mail.Classification;

public class MailClassificationConfiguration
{
}
