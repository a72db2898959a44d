namespace MailClient.UI.Categories;

public class CategoryMenuItemClickedEventArgs : EventArgs
{
}
