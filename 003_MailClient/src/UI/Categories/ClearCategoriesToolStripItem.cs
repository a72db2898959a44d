namespace MailClient.UI.Categories;

public class ClearCategoriesToolStripItem
{
}
