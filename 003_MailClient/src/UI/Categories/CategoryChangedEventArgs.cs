namespace MailClient.UI.Categories;

public class CategoryChangedEventArgs : EventArgs
{
}
