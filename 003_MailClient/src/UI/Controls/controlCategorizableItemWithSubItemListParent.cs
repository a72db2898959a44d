namespace MailClient.UI.Controls;

public class controlCategorizableItemWithSubItemListParent : System.Windows.Forms.Control
{
}
