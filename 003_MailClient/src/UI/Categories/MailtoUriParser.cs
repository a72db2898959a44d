namespace MailClient.UI.Categories;

public class MailtoUriParser
{
}
