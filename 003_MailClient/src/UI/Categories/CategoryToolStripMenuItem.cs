namespace MailClient.UI.Categories;

public class CategoryToolStripMenuItem
{
}
