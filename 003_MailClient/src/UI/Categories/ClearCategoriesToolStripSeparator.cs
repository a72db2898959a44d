namespace MailClient.UI.Categories;

public class ClearCategoriesToolStripSeparator
{
}
