namespace MailClient.UI.Categories;

public class UICategory
{
}
