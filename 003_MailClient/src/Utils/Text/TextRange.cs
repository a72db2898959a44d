namespace MailClient.Utils.Text;

public class TextRange
{
}
