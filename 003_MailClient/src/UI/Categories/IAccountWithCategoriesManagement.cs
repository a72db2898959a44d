/*
 * Declares an interface without members, so a type implementing it needs to supply no code.
 */
namespace MailClient.UI.Categories;

public interface IAccountWithCategoriesManagement
{
}
