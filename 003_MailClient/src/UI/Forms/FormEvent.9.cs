/*
 * Builds and handles the event form's quick-text and signature drop-down menus, which insert
 * snippet HTML into the description editor's embedded web browser. Each reload clears a drop-down
 * and rebuilds it from the sorted snippet lists in Program.Snippets, storing each snippet or a
 * marker string ("Manage", "None", "InsertOnCaret") in the item's Tag. The click handlers read
 * that Tag to decide between inserting HTML, swapping the signature, or opening the snippet
 * manager and rebuilding the menu afterwards. Snippet bodies pass through GetConvertedSnippetHtml
 * before insertion, and a settings change rebuilds both menus.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Protocols;
using static MailClient.Resources.UI.Forms;
using MailClient.Settings;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Snippet.Data;
using MailClient.UI.Controls;
using MailClient.Utils;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ToolStripItem = System.Windows.Forms.ToolStripItem;
using ToolStripItemCollection = System.Windows.Forms.ToolStripItemCollection;
using System.Windows.Forms.Layout;

namespace MailClient.UI.Forms;

public partial class formEvent : BorderlessBaseFormWithToolbar
{
    private void ReloadDropDownButtonQuickText(ToolStripDropDown dropDown)
    {
        // Layout is suspended while every item is cleared and re-added, and resumed at the end so
        // the menu is laid out once.
        dropDown.SuspendLayout();
        var items = dropDown.Items;
        items.Clear();
        var snippets = Program.Snippets.SortedQuickTexts;
        if (snippets.Count > 0)
        {
            int i = 0;
            foreach (var snippet in snippets)
            {
                ToolStripMenuItemEx menuItem = new ToolStripMenuItemEx(snippet.Name.EscapeAmpersand())
                {
                    Tag = snippet,
                };
                // Only the first nine snippets get shortcuts: i from 0 to 8 maps to D1 to D9, so
                // the third snippet (i = 2) gets Ctrl+Shift+3.
                if (i < 9)
                {
                    menuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.D1 + i;
                }

                items.Add(menuItem);
                menuItem.Click += stripDropDownButton_QuickTexts_MenuItem_Click;
                i++;
            }

            // The separator is added only when snippets exist, so an empty list shows just the
            // Manage item.
            items.Add(new ToolStripSeparator());
        }

        items.Add(new ToolStripMenuItemEx(Manage2, null, stripDropDownButton_QuickTexts_MenuItem_Click)
        {
            Tag = "Manage"
        });

        // The count includes the separator and the Manage item, so six snippets give 6 + 1 + 1 = 8
        // items and the search box is added at the top; this is skipped on macOS.
        if (!OperatingSystem.IsMacOS() && dropDown.Items.Count >= 8)
        {
            var searchItem = CreateSearchMenuItem();
            dropDown.Items.Insert(0, searchItem);

            // The search box's width is set to the menu's text area each time the menu opens,
            // since that width is only known after the menu is laid out.
            dropDown.Opening += (_, e) =>
            {
                if (dropDown is ToolStripDropDownMenu toolStripDropDown)
                {
                    var size = searchItem.Size;
                    size.Width = CommonUIUtils.GetTextRectangle(toolStripDropDown).Width;
                    searchItem.Size = size;
                }
            };
        }

        dropDown.ResumeLayout();
    }

    private static ToolStripSearchTextBox CreateSearchMenuItem()
    {
        var searchTBox = new ToolStripSearchTextBox();
        searchTBox.SearchText = Search + '\u200C';
        searchTBox.TextChanged += (_, _) =>
        {
            // An empty or whitespace-only filter keeps every menu item, because the length check
            // below passes all of them.
            string filterText = searchTBox.Text.Trim();
            if (string.IsNullOrEmpty(filterText))
            {
                searchTBox.Dropdown.Visible = false;
            }

            List<ToolStripMenuItemEx> items = new();

            int itemsCount = searchTBox.Dropdown.Items.Count;
            for (int i = 0; i < itemsCount; i++)
            {
                // Only ToolStripMenuItemEx entries are candidates; separators and the search box
                // itself are skipped. Matching is a case-insensitive substring test on the snippet
                // name held in the Tag, so "sig" matches "Signature".
                if (searchTBox.Dropdown.Items[i] is ToolStripMenuItemEx menuItem)
                {
                    if (filterText.Length == 0 ||
                        (menuItem.Tag is SnippetBase group1 && group1.Name.Contains(filterText, StringComparison.OrdinalIgnoreCase)) ||
                        (menuItem.Tag is SnippetBase snippet && snippet.Name.Contains(filterText, StringComparison.OrdinalIgnoreCase)))
                    {
                        items.Add(menuItem);
                    }
                }
            }

            searchTBox.FillDropDown(items);
            searchTBox.Dropdown.Visible = true;
            searchTBox.ShowDropdownAndFocus();
        };
        return searchTBox;
    }

    private void stripDropDownButton_QuickTexts_MenuItem_Click(object sender, EventArgs e)
    {
        var menuItem = sender as ToolStripMenuItem;
        // Snippet items carry the Snippet in their Tag; the Manage item carries a string, so the
        // cast yields null and the handler falls through to the else branch.
        var snippet = menuItem?.Tag as Snippet;
        if (snippet != null)
        {
            if (!string.IsNullOrEmpty(snippet.Styles))
            {
                // A random id scopes the snippet's styles to the span that wraps the inserted
                // HTML, so they don't affect the rest of the document.
                string id = HtmlUtils.GetRandomTagId();
                text_General_Description.WebBrowser.InsertStyle(snippet.Styles.WrapStyles(id));
                text_General_Description.WebBrowser.SetSelectedHtml($"<span id=\"{id}\">{GetConvertedSnippetHtml(snippet.Body)}</span>");
            }
            else
            {
                text_General_Description.WebBrowser.SetSelectedHtml(GetConvertedSnippetHtml(snippet.Body));
            }

            // Each script is guarded with typeof, so nothing runs if the editor page doesn't
            // define the placeholder functions.
            text_General_Description.WebBrowser.ExecuteJavaScript(
                "if (typeof(addPlaceholderCallbacks) !== 'undefined') addPlaceholderCallbacks();");

            // Jumps to the first placeholder only when the inserted body contains the placeholder
            // marker.
            if (snippet.Body.Contains("_em_placeholder"))
            {
                text_General_Description.WebBrowser.ExecuteJavaScript(
                        "if (typeof(findNextPlaceholder) !== 'undefined') findNextPlaceholder(false);");
            }
        }
        else if (string.Equals(menuItem?.Tag as string, "Manage"))
        {
            using FormSnippets form = new FormSnippets(SnippetType.QuickArticle);
            form.ShowDialog(this);
            // The menu is rebuilt only if the snippet dialog reports a change.
            if (form.WasChanged)
            {
                ReloadDropDownButtonQuickText();
            }
        }
    }

    private void ReloadDropDownButtonSignature()
    {
        ToolStripItemCollection items = stripButton_Signatures.DropDown == null ? stripButton_Signatures.DropDownItems : stripButton_Signatures.DropDown.Items;
        ReloadDropDownButtonSignature(stripButton_Signatures.DropDown);
    }

    private void ReloadDropDownButtonSignature(ToolStripDropDown dropDown)
    {
        dropDown.SuspendLayout();
        var items = dropDown.Items;
        items.Clear();
        var snippets = Program.Snippets.SortedSignatures;
        if (snippets.Count > 0)
        {
            // The "None" item and its separator are added only when at least one signature exists.
            items.Add(new ToolStripMenuItemEx(None, null, signatureMenuItem_Click)
            {
                Tag = "None"
            });

            items.Add(new ToolStripSeparator());

            int i = 0;
            foreach (var snippet in snippets)
            {
                ToolStripMenuItemEx menuItem = new ToolStripMenuItemEx(snippet.Name.EscapeAmpersand())
                {
                    Tag = snippet,
                };
                if (i < 9)
                {
                    // Signatures use Ctrl plus a digit, without Shift, for the first nine entries
                    // (i = 0 gives Ctrl+1).
                    menuItem.ShortcutKeys = Keys.Control | Keys.D1 + i;
                }

                items.Add(menuItem);
                menuItem.Click += signatureMenuItem_Click;
                i++;
            }

            items.Add(new ToolStripSeparator());
            ToolStripMenuItem insertOnCaretMenuItem = new ToolStripMenuItemEx(InsertSignatureOnCaret)
            {
                Tag = "InsertOnCaret",
            };

            // The submenu repeats every signature, but its children get no Click handler; their
            // clicks arrive only through DropDownItemClicked.
            insertOnCaretMenuItem.DropDownItemClicked += insertOnCaretMenuItem_DropDownItemClicked;

            foreach (Snippet snippet in snippets)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItemEx(snippet.Name.EscapeAmpersand())
                {
                    Tag = snippet,
                };

                insertOnCaretMenuItem.DropDownItems.Add(menuItem);

            }

            items.Add(insertOnCaretMenuItem);
            items.Add(new ToolStripSeparator());
        }

        items.Add(new ToolStripMenuItemEx(Manage2, null, signatureMenuItem_Click)
        {
            Tag = "Manage"
        });

        dropDown.ResumeLayout();
    }

    private void signatureMenuItem_Click(object sender, EventArgs e)
    {
        var menuItem = (ToolStripMenuItem)sender;
        // Three cases: Manage opens the signature dialog, the InsertOnCaret parent item does
        // nothing, and any other item (a signature or "None") becomes the current signature.
        if (string.Equals(menuItem.Tag as string, "Manage"))
        {
            using FormSnippets form = new FormSnippets(SnippetType.Signature);
            form.ShowDialog(this);
            if (form.WasChanged)
            {
                ReloadDropDownButtonSignature();
            }
        }
        else if (!string.Equals(menuItem.Tag as string, "InsertOnCaret"))
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            // Each top-level item is checked only when its Tag equals the clicked Tag, so exactly
            // the chosen signature or "None" shows a check mark and the rest are cleared.
            items.AddRange(stripButton_Signatures.DropDownItems.Cast<ToolStripItem>());

            foreach (var item in items)
            {
                if (item is ToolStripMenuItem subItem && menuItem.Tag != null) 
                {
                    subItem.Checked = menuItem.Tag.Equals(subItem.Tag);
                }
            }

            // The selection is kept in the button's Tag, which ReplaceSignature reads; for "None"
            // the Tag is a string, so ReplaceSignature sees no Snippet.
            stripButton_Signatures.Tag = menuItem.Tag;
            ReplaceSignature();
        }
    }

    private void insertOnCaretMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (e.ClickedItem is ToolStripMenuItem clickedItem)
        {
            if (clickedItem.Tag is Snippet snippet)
            {
                if (!string.IsNullOrEmpty(snippet.Styles))
                {
                    // Unlike the quick-text path, styles here are inserted as given, without an id
                    // wrapper or title.
                    text_General_Description.WebBrowser.InsertStyle(snippet.Styles);
                }

                text_General_Description.WebBrowser.SetSelectedHtml(GetConvertedSnippetHtml(snippet.Body));
            }
        }
    }

    private void ReplaceSignature()
    {
        var snippet = stripButton_Signatures.Tag as Snippet;
        // The previous signature's style element is removed first, so switching signatures
        // repeatedly leaves only the current one's style.
        text_General_Description.WebBrowser.RemoveStyleWithTitle("signatureStyle");
        string replacedHtml = GetConvertedSnippetHtml(BaseSnippetList.GetSignatureCode(snippet));
        if (snippet != null && !string.IsNullOrEmpty(snippet.Styles))
        {
            string uniqueId = HtmlUtils.GetRandomTagId();
            // The new style is inserted under the same "signatureStyle" title, so the next call to
            // this method can find and remove it.
            text_General_Description.WebBrowser.InsertStyle(snippet.Styles.WrapStyles(uniqueId), "signatureStyle");
            replacedHtml = $"<div id=\"{uniqueId}\">{replacedHtml}</div>";
        }

        text_General_Description.WebBrowser.ExecuteJavaScript(WebBrowserJsUtils.GetReplaceSignatureJS(replacedHtml));
    }

    private string GetConvertedSnippetHtml(string? html)
    {
        // Null and empty bodies both become an empty string, so callers can insert the result
        // without a null check.
        if (string.IsNullOrEmpty(html))
        {
            return string.Empty;
        }

        // Emoticon replacement uses the form's scale factor and runs only when the
        // ReplaceEmoticonsOnRead setting is on; otherwise the HTML is returned unchanged.
        return Program.Settings.ReplaceEmoticonsOnRead ? Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(html, this.GetScaleFactor()) : html;
    }

    private void UISettingsManager_SettingsChanged(object sender, EventArgs e)
    {
        // Both menus are rebuilt on any settings change, which also rebinds their shortcut keys.
        ReloadDropDownButtonSignature();
        ReloadDropDownButtonQuickText();
    }

    private void linkLabel_ReadOnly_Location_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The link text is opened only if it parses as an absolute URI; anything else is ignored.
        if (Uri.TryCreate(linkLabel_ReadOnly_Location.Text, UriKind.Absolute, out Uri? uri))
            UIUtils.OpenUrl(uri);
    }
}
