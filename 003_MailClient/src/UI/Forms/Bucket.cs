namespace MailClient.UI.Forms;

public class Bucket<T>
{
}
