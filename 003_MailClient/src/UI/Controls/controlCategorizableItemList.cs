namespace MailClient.UI.Controls;

public class controlCategorizableItemList<T> : System.Windows.Forms.Control
{
}
