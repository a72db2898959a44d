/*
 * Declares bulk category editing over groups of categorizable items. Two item sets are exposed as
 * active and selected, and categories are added, removed or toggled across whichever item set is
 * passed in. The params arrays let callers pass one category, several, or none.
 */
using System.Collections.Generic;
using MailClient.Categories;
using MailClient.Storage.Application;

namespace MailClient.UI.Categories
{
    public interface ICategoryGroupEditable
    {
        IEnumerable<ICategorizableItem> ActiveCategoriesItems { get; }

        IEnumerable<ICategorizableItem> SelectedCategoriesItems { get; }

        void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories);
        
        void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories);

        void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category);
    }
}
