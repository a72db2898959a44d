namespace MailClient.UI.Categories;

public class MarkButtonCategoriesHelper
{
}
