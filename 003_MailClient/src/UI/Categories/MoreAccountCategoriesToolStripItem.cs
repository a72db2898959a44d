namespace MailClient.UI.Categories;

public class MoreAccountCategoriesToolStripItem
{
}
