namespace MailClient.UI.Forms;

public interface ISynchronizedSet<T>
{
}
