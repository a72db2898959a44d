/*
 * Event handlers for the contact form's menu. One opens translation for the notes editor, one
 * copies tag-menu category changes into the category combo, and one refreshes menu state each time
 * the menu drops down.
 */
using MailClient.Common;
using MailClient.Common.UI.Forms;
using MailClient.Resources;
using MailClient.Settings;
using MailClient.Security;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ToolStripMenuItems;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Storage.Mail.Data;
using MailClient.QuickActions;

namespace MailClient.UI.Forms
{
    public partial class formContact : BorderlessBaseFormWithToolbar
    {
        void menuItem_Menu_Tools_Translate_Click(object sender, EventArgs e)
        {
            // The dialog receives the notes editor's web browser.
            UIUtils.ShowTranslateDialog(text_Details_Notes.WebBrowser);
        }

        void MenuItem_Menu_Contact_Tag_CategoriesChanged(object sender, EventArgs e)
        {
            combo_Overview_Category.VisibleSelectedItems = menuItem_Menu_Contact_Tag.SelectedCategoryNames;
            // Marks the form as modified after the category combo is updated.
            Changed = true;
        }

        void toolStripButton_Menu_DropDownOpening(object sender, CancelEventArgs e)
        {
            //Categories
            menuItem_Menu_Contact_Tag.RefreshSubmenu();
            // The submenu is rebuilt first so the combo's selections, minus null entries, apply to
            // the current items.
            menuItem_Menu_Contact_Tag.SelectedCategoryNames = new Collection<string>((from i in combo_Overview_Category.AllSelectedItems where i != null select i).ToList());

            //Tools
            {
                //Automatic spell check
                menuItem_Menu_Tools_SpellCheckLanguage.DropDownItems.Clear();
                // The submenu was just cleared, so it stays empty when no spell checker handler
                // exists.
                if (text_Details_Notes.SpellCheckerHandler != null) text_Details_Notes.SpellCheckerHandler.CreateContextMenu(menuItem_Menu_Tools_SpellCheckLanguage.DropDownItems);
                menuItem_Menu_Tools_UseAutomaticSpellCheck.Checked = text_Details_Notes.SpellCheckerActive;
            }

            // A null contact or null folder disables all three items.
            menuItem_Menu_Contact_Delete.Enabled = menuItem_Menu_Contact_CopyToFolder.Enabled = menuItem_Menu_Contact_MoveToFolder.Enabled = (contact != null) ? (contact.Folder != null && contact.Folder.IsPhysical) : false;
        }

    }
}
