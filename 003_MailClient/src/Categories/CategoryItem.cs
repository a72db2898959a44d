namespace MailClient.Categories;

public class CategoryItem
{
}
