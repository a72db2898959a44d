namespace MailClient.UI.Controls;

public class controlCategorizableItemListWithSubItem<T1, T2> : System.Windows.Forms.Control
{
}
