namespace MailClient.UI.Forms;

public class SimpleSynchronizedSet<T>
{
}
