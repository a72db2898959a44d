namespace MailClient.UI.Forms;

/// <summary>
/// A set that may be read and changed from several threads at once.
/// </summary>
public interface ISynchronizedSet<T> : ISet<T>
{
}
