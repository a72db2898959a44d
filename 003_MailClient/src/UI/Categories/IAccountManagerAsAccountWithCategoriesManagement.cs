/*
 * Declares a memberless interface; a type implements it simply by listing it, with no code to
 * supply.
 */
namespace MailClient.UI.Categories;

public interface IAccountManagerAsAccountWithCategoriesManagement
{
}
