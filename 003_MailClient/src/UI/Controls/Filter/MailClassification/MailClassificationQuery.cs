namespace MailClient.UI.Controls.Filter.MailClassification;

public class MailClassificationQuery
{
}
