/*
 * Marks a category change as an addition or a removal.
 */
namespace MailClient.UI.Categories
{
    public enum CategoryChangeType
    {
        Added,
        Removed
    }
}
