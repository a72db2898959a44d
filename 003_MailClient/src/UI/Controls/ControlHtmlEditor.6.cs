using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using MailClient.Attachments;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.Themes;
using MailClient.UI.Forms;
using MailClient.UI.SpellChecker;

namespace MailClient.UI.Controls
{
    public partial class ControlHtmlEditor : UserControl, IRoundedCornersControl, IInputControl
    {
        #region Paste

        /// <summary>
        /// paste where the format was selected
        /// sets the format as default
        /// </summary>
        /// <param name="format">selected format</param>
        /// <param name="cleanup">cleanup html when finished</param>
        private void Paste_FormatSelected(HtmlEditorControl.PasteFormat format, bool cleanup = true)
        {
            hidePastePopup();

            // remove pasted html
            if (cleanup)
            {
                // With cleanup the content already pasted by the browser is undone first, so the
                // chosen format replaces it instead of being inserted a second time.
                htmlEditorBrowser.Undo();

                htmlEditorBrowser.Cleanup();
            }

            try
            {
                // passte from format - formatted html
                if (format == HtmlEditorControl.PasteFormat.Formatted)
                {
                    pasteFormatted(false, false);
                }
                // paste from format - plain html
                else if (format == HtmlEditorControl.PasteFormat.Plain)
                {
                    pastePlain(false, false);
                }
                // paste from format - as image
                else if (format == HtmlEditorControl.PasteFormat.Image)
                {
                    pasteImage();
                }
                else if (format == HtmlEditorControl.PasteFormat.AsQuote)
                {
                    IDataObject data = Clipboard.GetDataObject();

                    if (data == null) { return; }

                    bool html = data.GetDataPresent("HTML Format");
                    bool rtf = data.GetDataPresent("Rich Text Format");
                    bool text = data.GetDataPresent("Text");

                    // A non-short-circuit OR is used, but both operands are plain bools already
                    // computed, so it behaves like ||.
                    if (html | rtf)
                    {
                        // HTML or RTF content is quoted with formatting kept; plain text is used
                        // only when neither is present. With none of the three formats nothing is
                        // pasted.
                        pasteFormatted(false, true);                
                    }
                    else if (text)
                    {
                        pastePlain(false, true);
                    }
                }
            }
            catch (ExternalException) // external exception occurred, clipboard data corrupt
            {
                MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.PasteOperationFailed, Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the SettingDefaultOptionNeeded event of the popup button.
        /// </summary>
        /// <param name="sender">
        /// Event sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void ButtonPaste_SettingDefaultOptionNeeded(object sender, EventArgs e)
        {
            hidePastePopup();

            UISettingsManager.ShowSettings("Compose");
        }
        #endregion

        #region Spell checker

        /// <summary>
        /// The strip button spellcheck language dropdown opening.
        /// Creates language submenu items.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void stripButton_Spellcheck_DropDownOpening(object sender, CancelEventArgs e)
        {
            // The handler serves both a menu item and the toolbar button; a sender that is not a
            // ToolStripMenuItem falls back to the toolbar button's dropdown.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                // The language list is rebuilt on every opening so it reflects the current
                // dictionaries.
                item.DropDownItems.Clear();

                if (spellCheckerHandler != null)
                {
                    spellCheckerHandler.CreateContextMenu(item.DropDownItems);
                }
            }
            else
            {
                this.stripButton_Spellcheck.DropDownItems.Clear();

                if (spellCheckerHandler != null)
                {
                    spellCheckerHandler.CreateContextMenu(this.stripButton_Spellcheck.DropDownItems);
                }
            }
        }

        /// <summary>
        /// The context menu strip opening.
        /// Creates language submenu items.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.menuItem_Context_SpellCheckLanguage.DropDownItems.Clear();

            // add popup language items
            if (spellCheckerHandler != null)
            {
                spellCheckerHandler.CreateContextMenu(this.menuItem_Context_SpellCheckLanguage.DropDownItems);
            }

            // The check mark mirrors the live state because the automatic spell check can be
            // toggled elsewhere.
            this.menuItem_Context_UseAutomaticSpellCheck.Checked = this.documentSpellChecker.Active;

            this.WebBrowser.GetSelectedText(daq);

            try
            {
                // The paste-as-image item is shown only when the clipboard holds a bitmap; a null
                // data object hides it.
                menuItem_Context_PasteAsImage.Visible =
                    Clipboard.GetDataObject()?.GetDataPresent(DataFormats.Bitmap) == true;
            }
            catch (ExternalException)
            {
                // some clipboard images cause an exception when the bitmap is retrieved.
                menuItem_Context_PasteAsImage.Visible = false;
            }
        }

        /// <summary>
        /// The context menu automatic spellcheck clicked
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void UseAutomaticSpellCheckMenuItem_Click(object sender, EventArgs e)
        {
            // Reads Checked before the click toggles it, so the new state is the inverse of the
            // current mark.
            this.SpellCheckerActive = !this.menuItem_Context_UseAutomaticSpellCheck.Checked;
        }

        /// <summary>
        /// The context menu spellcheck clicked
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void CheckSpellingMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowSpellCheckForm();
        }

        /// <summary>
        /// The context menu next misspelling clicked
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void NextMisspelledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SpellChecker.MarkNextMisspelling();
        }

        /// <summary>
        /// The context menu mark all misspelled items clicked
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MarkAllMisspelledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SpellChecker.MarkAllMisspellings();
        }

        /// <summary>
        /// Opens spell check dialog.
        /// </summary>
        public void ShowSpellCheckForm()
        {
            // On macOS, Control held while opening the spell check only rechecks the document in
            // place, without opening the dialog.
            if (OperatingSystem.IsMacOS() && ModifierKeys.HasFlag(Keys.Control))
            {
                documentSpellChecker.Recheck();
                return;
            }

            // Only one spell check dialog exists at a time; a second request brings the open one
            // to front.
            if (this.spellCheckForm != null)
            {
                this.spellCheckForm.Activate();
                return;
            }

            try
            {
                // The HTML arrives in a callback, possibly on a non-UI thread, so the form is
                // created through SafeBeginInvoke. spellCheckForm stays null until then, so a
                // quick second call can start another fetch.
                this.WebBrowser.GetCleanedDocumentHtml((innerHtml) =>
                                                       {
                                                           // BeginInvoke due to CefGlue run on UI thread.

                                                           this.SafeBeginInvoke(() =>
                                                                                {
                                                                                    this.spellCheckFormClosing = false;
                                                                                    // Falls back to the e-mail spell checker settings
                                                                                    // when the document spell checker has none assigned
                                                                                    // yet.
                                                                                    this.spellCheckForm = new FormSpellCheck(
                                                                                        this.documentSpellChecker.SpellChecker ?? MailClient.UI.SpellCheckerSettings.EmailSettings.GetSpellChecker(),
                                                                                        innerHtml,
                                                                                        false);
                                                                                    this.spellCheckForm.Show(this);
                                                                                    this.spellCheckForm.FormClosed += this.spellCheck_FormClosed;
                                                                                    this.spellCheckForm.FormClosing += this.spellCheck_FormClosing;
                                                                                });
                                                       });
            }
            catch(FileNotFoundException fex)
            {
                this.spellCheckForm = null;
                MailClient.Common.UI.MessageBox.Show(this, string.Format(Resources.UI.Forms.SpellCheckDictionaryNotFound, fex.Message), Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The spell check form is closing.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void spellCheck_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormSpellCheck spellCheck = (FormSpellCheck)sender;

            // The first close with OK is cancelled so the corrected HTML can be fetched
            // asynchronously and written back; the callback sets spellCheckFormClosing before
            // calling Close again, so the second pass falls through and the form really closes.
            if (spellCheck.DialogResult == DialogResult.OK && !this.spellCheckFormClosing)
            {
                e.Cancel = true;

                spellCheck.GetInnerHtml((html) =>
                                        {
                                            this.WebBrowser.SetInnerHtml(html);

                                            this.RecheckSpelling();

                                            // Must be set before Close, otherwise the re-entered
                                            // FormClosing handler would cancel again and fetch the
                                            // HTML in a loop.
                                            this.spellCheckFormClosing = true;

                                            spellCheck.Close();
                                        });
            }
            else
            {
                this.RecheckSpelling();
            }
        }

        /// <summary>
        /// Rechecks the spelling if the it's enabled
        /// </summary>
        public void RecheckSpelling()
        {
            if (this.documentSpellChecker.Active)
            {
                this.documentSpellChecker.Recheck();
            }
        }

        /// <summary>
        /// The spell check form is closed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void spellCheck_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the reference lets the next ShowSpellCheckForm call open a fresh dialog.
            this.spellCheckForm = null;
        }

        /// <summary>
        /// The event handler for the spell checker needs update event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void spellCheckerHandler_SpellCheckerNeedsUpdate(object sender, EventArgs e)
        {
            this.setSpellCheck();
        }

        /// <summary>
        /// The event handler for the spell checker changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender. 
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void spellCheckerHandler_SpellCheckerChanged(object sender, EventArgs e)
        {
            this.setSpellCheck();
        }

        /// <summary>
        /// Sets the spell checker if there is an spellCheckerHandler object
        /// </summary>
        private void setSpellCheck()
        {
            // Assumes spellCheckerHandler is not null; it is only called from that handler's own
            // events.
            documentSpellChecker.SpellChecker = this.spellCheckerHandler.SpellCheckerSettings.GetSpellChecker();

            // Any failure building the culture or reading the active setting is ignored and leaves
            // the browser's spell check language unchanged.
            try
            {
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(spellCheckerHandler.SpellCheckerSettings.DictionaryCulture);
                var lang = ci.TwoLetterISOLanguageName;

                // Serbian Latin cultures, e.g. "sr-Latn-RS", would give "sr"; English is used
                // instead since the browser spell check has no dictionary for it.
                if (ci.Name.StartsWith("sr-Latn"))
                {
                    // chromium has no support for srlatn dict.
                    lang = "en";
                }

                WebBrowser.SpellCheckLanguage = lang;
            }
            catch { }

            // An open dialog is switched to the new checker so it matches the in-document checks.
            if (this.spellCheckForm != null)
            {
                this.spellCheckForm.SetSpellChecker(this.documentSpellChecker.SpellChecker);
            }
        }

        #endregion



        #region Translate submenu items event handlers

        private void menuItem_Context_Translate_Click(object sender, EventArgs e)
        {
            // show the translate dialog
            UIUtils.ShowTranslateDialog(this.WebBrowser, true, null);
        }
        #endregion

        #region Zoom submenu item event handlers

        private void menuItem_Context_ZoomIncrease_Click(object sender, EventArgs e)
        {
            this.WebBrowser.ZoomIn();
        }

        private void menuItem_Context_ZoomDecrease_Click(object sender, EventArgs e)
        {
            this.WebBrowser.ZoomOut();
        }

        private void menuItem_Context_ZoomOriginal_Click(object sender, EventArgs e)
        {
            this.WebBrowser.ZoomOriginal();
        }
        #endregion

        #region Table edit features

        /// <summary>
        /// Updates the status of menu elements of table edit by the given selected table properties
        /// </summary>
        /// <param name="tableSelection">the selected table properties by user</param>
        private void updateTableMenuItems(HtmlEditorControl.TableSelectionProperty tableSelection)
        {
            // Builds a key like "top-left" to compare with menu item tags; a missing part gives
            // e.g. "-left", which matches no item unless a tag is written that way.
            string tableAlignment = (tableSelection.AlignmentV ?? string.Empty) + "-" + (tableSelection.AlignmentH ?? string.Empty);

            foreach(ToolStripMenuItem item in this.menuItem_Table_Align.DropDownItems)
            {
                // Equals on the string against the object Tag means an item whose Tag is not a
                // string is never checked.
                item.Checked = tableAlignment.Equals(item.Tag);
            }

            // All borders are reset first so that only those listed in the current selection end
            // up checked.
            this.menuItem_Table_Border_Left.Checked =
            this.menuItem_Table_Border_Top.Checked =
            this.menuItem_Table_Border_Right.Checked =
            this.menuItem_Table_Border_Bottom.Checked = false;

            if (!string.IsNullOrEmpty(tableSelection.Borders))
            {
                // Borders arrive as a semicolon list such as "left;bottom"; empty entries from
                // trailing separators are dropped.
                foreach (string selectedBorder in tableSelection.Borders.Split(";", StringSplitOptions.RemoveEmptyEntries))
                {
                    if (selectedBorder == "left")
                    {
                        this.menuItem_Table_Border_Left.Checked = true;
                    }
                    else if (selectedBorder == "top")
                    {
                        this.menuItem_Table_Border_Top.Checked = true;
                    }
                    else if (selectedBorder == "right")
                    {
                        this.menuItem_Table_Border_Right.Checked = true;
                    }

                    if (selectedBorder == "bottom")
                    {
                        this.menuItem_Table_Border_Bottom.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copy placeholder table dropdowns to a proper location
        /// </summary>
        /// <param name="alignCollection">target align collection</param>
        /// <param name="borderCollection">target border collection</param>
        /// <param name="insertCollection">target insert collection</param>
        /// <param name="deleteCollection">target delete collection</param>
        private void setTableMenuItemsTo(ToolStripItemCollection alignCollection, ToolStripItemCollection borderCollection, ToolStripItemCollection insertCollection, ToolStripItemCollection deleteCollection)
        {
            // Each shared item array is added only into an empty collection; adding a
            // ToolStripItem to another collection moves it from its previous owner, so the same
            // items travel between menus.
            if (alignCollection.Count == 0)
            {
                alignCollection.AddRange(this.tableAlignItems);
            }
            if (borderCollection.Count == 0)
            {
                borderCollection.AddRange(this.tableBorderItems);
            }
            if (insertCollection.Count == 0)
            {
                insertCollection.AddRange(this.tableInsertItems);
            }
            if (deleteCollection.Count == 0)
            {
                deleteCollection.AddRange(this.tableDeleteItems);
            }
        }

        /// <summary>
        ///   Tables the properties.
        /// </summary>
        /// <param name="sender">
        ///   The sender.
        /// </param>
        /// <param name="e">
        ///   The e.
        /// </param>
        private void Table_Properties_Click(object sender, EventArgs e)
        {
            this.htmlEditorBrowser.InsertOrEditTable();
            OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Inserts a table row above
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void menuItem_Table_Insert_RowAbove_Click(object sender, EventArgs e)
        {
            this.htmlEditorBrowser.InsertTableRow(false);
            OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Inserts a table row below
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void menuItem_Table_Insert_RowBelow_Click(object sender, EventArgs e)
        {
            this.htmlEditorBrowser.InsertTableRow(true);
            OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Inserts a table column left
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void menuItem_Table_Insert_ColumnLeft_Click(object sender, EventArgs e)
        {
            this.htmlEditorBrowser.InsertTableColumn(false);
            OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Inserts a table column right
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void menuItem_Table_Insert_ColumnRight_Click(object sender, EventArgs e)
        {
            this.htmlEditorBrowser.InsertTableColumn(true);
            OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Deletes a table row
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void menuItem_Table_Delete_Rows_Click(object sender, EventArgs e)
        {
            htmlEditorBrowser.DeleteTableRow();
            OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Deletes a table column
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void menuItem_Table_Delete_Columns_Click(object sender, EventArgs e)
        {
            htmlEditorBrowser.DeleteTableColumn();
            OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Deletes the table
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void menuItem_Table_Delete_Table_Click(object sender, EventArgs e)
        {
            // Deleting the whole table closes the table popup, since no table is selected anymore.
            htmlEditorBrowser.DeleteTable();
            hideTablePopup();
        }

        /// <summary>
        /// Border menu dropdown item clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void Table_Border_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem?.Tag is string border)
            {
                // change table cell border
                this.htmlEditorBrowser.SetTableCellsBorder(border, !((ToolStripMenuItem)e.ClickedItem).Checked);
            }
        }

        /// <summary>
        /// Align menu dropdown item clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void Table_Align_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem?.Tag is string tag)
            {
                // Tags have the form "vertical-horizontal", e.g. "middle-center" gives dash index
                // 6, V "middle", H "center".
                int dashIndex = tag.IndexOf("-", StringComparison.Ordinal);

                // if dash is on a meaningfull position, there is a vertical and a horizontal alignment
                if (dashIndex > 1 && dashIndex < tag.Length - 1)
                {
                    string alignmentV = tag.Substring(0, dashIndex);
                    string alignmentH = tag.Substring(dashIndex + 1);

                    this.htmlEditorBrowser.SetTableCellsAlignment(alignmentV, alignmentH);
                    this.OnFormattingApplied(this, e);
                }
            }
        }

        /// <summary>
        /// Selected table shading color changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void menuItem_Table_Shading_ColorChanged(object sender, EventArgs e)
        {
            // Skips changes made while the menu color is set from code, so restoring the displayed
            // color does not reapply shading.
            if(updating)
            {
                return;
            }

            // change selected table cells background color
            this.htmlEditorBrowser.SetTableShading(this.menuItem_Table_Shading.Color);
            this.OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Selected table shading color changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void StripButton_Table_Shading_ColorChanged(object sender, EventArgs e)
        {
            // change selected table cells background color
            this.htmlEditorBrowser.SetTableShading(this.stripButton_Table_Shading.Color);
            this.OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Splits cell horizontally to two cells
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void menuItem_Table_Split_Horizontally_Click(object sender, EventArgs e)
        {
            // split table cell
            this.htmlEditorBrowser.SplitTableCell(false);
            this.OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Splits cell vertically to two cells
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void menuItem_Table_Split_Vertically_Click(object sender, EventArgs e)
        {
            // split table cell
            this.htmlEditorBrowser.SplitTableCell(true);
            this.OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Merges selected cells to one
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void menuItem_Table_Merge_Click(object sender, EventArgs e)
        {
            this.htmlEditorBrowser.MergeTableCells();
            this.OnFormattingApplied(this, e);
        }

        /// <summary>
        /// Repaint the toolstrip with theme
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">the event args</param>
        private void toolStrip_TableEdit_Paint(object sender, PaintEventArgs e)
        {
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
            Graphics g = e.Graphics;

            using (Pen border = new Pen(theme.MenuColors.MenuBorder))
            {
                // With a corner radius the border is drawn as a rounded path one pixel smaller, so
                // the right and bottom edges stay inside the client area.
                if (theme.RoundedCornersRadius > 0)
                {
                    Rectangle drawnRect = this.toolStrip_TableEdit.ClientRectangle;
                    drawnRect.Width -= 1;
                    drawnRect.Height -= 1;

                    using (GraphicsPath path2 = ExtendedGraphics.GetRoundedRect(drawnRect, RoundedCornerRadius - 1))
                    {
                        // The previous smoothing mode is restored so other painting on this
                        // Graphics is not anti-aliased.
                        SmoothingMode current2 = g.SmoothingMode;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawPath(border, path2);
                        g.SmoothingMode = current2;
                    }
                }
                else
                {
                    e.Graphics.DrawRectangle(border, new Rectangle(0, 0, this.toolStrip_TableEdit.Width - 1, this.toolStrip_TableEdit.Height - 1));
                }
            }
        }

        /// <summary>
        /// Splits table at selected cell
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void Table_SplitTable_Click(object sender, EventArgs e)
        {
            this.htmlEditorBrowser.SplitTable();
            this.OnFormattingApplied(this, e);
        }
        #endregion

        #region Clipboard helpers


        /// <summary>
        /// Pastes the clipboard contents the same as Ctrl+Shift+V. ie. as quote
        /// </summary>
        public void PasteAsQuote() {
            HtmlEditorControl.PasteNeededEventArgs args = new HtmlEditorControl.PasteNeededEventArgs();
            // A subscriber may handle the paste itself; then the quote paste is skipped.
            PasteNeeded?.Invoke(this, args);

            if (args.Mode == HtmlEditorControl.PasteMode.Handled)
            {
                return;
            }

            // cleanup is false because nothing has been pasted yet at this point, so there is
            // nothing to undo.
            Paste_FormatSelected(HtmlEditorControl.PasteFormat.AsQuote, false);
        }
        #endregion
    }
}
