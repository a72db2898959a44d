namespace MailClient.Common.UI;

public class MultipleFormsApplicationContext
{
}
