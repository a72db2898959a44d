namespace MailClient.Categories;

public class CategoryManager
{
}
