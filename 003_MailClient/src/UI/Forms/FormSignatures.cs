/*
 * Lets the user browse, preview and manage either signatures or quick texts, depending on the
 * SnippetType passed to the public constructor. RefreshList rebuilds the sorted snippets list from
 * Program.Snippets and binds it to the grid. Selecting a row loads a blank page in the embedded
 * browser; its LoadEnd handler then appends CSS and writes the first selected snippet's body into
 * the page. Toolbar buttons and keys lead to modify, remove, import, save-as, QR export and server
 * refresh, and each successful change sets wasChanged so the caller can read WasChanged after the
 * dialog closes.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls;
using MailClient.Exporters.Settings;
using MailClient.RestoreState;
using MailClient.Settings;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Snippet.Data;
using MailClient.UI.Mail;
using Xilium.CefGlue.WindowsForms;
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
    public partial class formSignatures : BorderlessBaseFormWithToolbar
    {
        /// <summary>
        /// Fixed by the public constructor. RefreshList reads Program.Snippets.Signatures only for
        /// SnippetType.Signature and QuickTexts for any other value, and new and imported snippets
        /// are created with this type.
        /// </summary>
        SnippetType type;

        /// <summary>
        /// Becomes true after any successful create, edit, import, removal or body clearing, and is
        /// never reset, so it reports whether anything changed during the dialog's lifetime.
        /// </summary>
        public bool WasChanged
        {
            get { return wasChanged; }
        }

        private bool wasChanged;

        /// <summary>
        /// The grid's data source. RefreshList clears and refills it with fresh UISnippet wrappers,
        /// so wrapper objects held from before a refresh are no longer its members.
        /// </summary>
        readonly BindableList<UISnippet> snippets = new BindableList<UISnippet>();

        private formSignatures()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Signature dialog
        /// </summary>
        public formSignatures(SnippetType type) : this()
        {
            this.type = type;
            // The grid has a single column, bound to each row object's Name property.
            DataGridColumn nameCol = new DataGridColumn("name", 50);
            nameCol.Binding = "Name";
            if (type == SnippetType.Quicktext)
            {
                Text = Resources.UI.Forms.QuickTexts;
                labelSignatures.Text = Resources.UI.Forms.QuickTexts;
            }

            controlDataGridSignatures.Columns.Add(nameCol);
            // The grid takes each row's font from the row object's IsReadonly property, with Bold
            // as the highlighted style.
            controlDataGridSignatures.UseBindingFontSelection = true;
            controlDataGridSignatures.BindingFontSelectionProperty = "IsReadonly";
            controlDataGridSignatures.HighlightedFontStyle = FontStyleEx.Bold;

            // Outside the designer, the QR button is collapsed when FormQRExport reports that
            // export is unavailable.
            if (!UIUtils.DesignMode && !FormQRExport.QRExportAvailable)
                stripButton_QRExport.Visibility = ToolStripItemVisibility.Collapsed;

            // Together with the selection handler, these complete the preview path: selection
            // loads a blank page, LoadEnd fills it, and BeforeBrowse lets CommonOperations decide
            // whether a navigation is cancelled.
            cefWebBrowserEx.LoadEnd += cefWebBrowserEx_LoadEnd;
            cefWebBrowserEx.BeforeBrowse += CefWebBrowserEx_BeforeBrowse;
        }

        /// <summary>
        /// Escape and Enter both close the form. The grid opts out for Enter through
        /// PreviewKeyDown, so Enter there opens the editor instead.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            KeyEventArgs args = new KeyEventArgs(keyData);
            if (args.KeyCode == Keys.Escape)
            {
                Close();
                return true;
            }

            if (args.KeyCode == Keys.Enter)
            {
                Close();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        private void cefWebBrowserEx_LoadEnd(object sender, LoadEndEventArgs e)
        {
            MailCss.AppendCss(cefWebBrowserEx, MailCss.CssType.Default);
            InsertSignature();
        }

        private void CefWebBrowserEx_BeforeBrowse(object sender, BrowseEventArgs e)
        {
            e.Cancel = CommonOperations.HandleBrowseAction(cefWebBrowserEx, e);
        }


        /// <summary>
        /// The BeginUpdate/EndUpdate pair brackets the clear, refill, sort and rebind so the grid
        /// is not updated for each step. With an empty list, Edit, SaveAs and QRExport are
        /// disabled. Refresh is shown only when at least one snippet has an Account.
        /// </summary>
        private void RefreshList()
        {
            controlDataGridSignatures.BeginUpdate();
            snippets.Clear();

            if (type == SnippetType.Signature)
            {
                foreach (Snippet value in Program.Snippets.Signatures)
                {
                    snippets.Add(new UISnippet(value));
                }
            }
            else
            {
                foreach (Snippet quicktext in Program.Snippets.QuickTexts)
                {
                    snippets.Add(new UISnippet(quicktext));
                }
            }

            snippets.Sort();
            controlDataGridSignatures.SetDataSource(snippets, null);

            controlDataGridSignatures.EndUpdate();

            stripButton_Edit.Enabled = stripButton_SaveAs.Enabled = stripButton_QRExport.Enabled = snippets.Count > 0;
            stripButton_Refresh.Visibility = snippets.Any(s => s.Snippet.Account != null)
                ? ToolStripItemVisibility.Visible : ToolStripItemVisibility.Collapsed;
        }

        /// <summary>
        /// Selects the first snippet whose Name equals name. If none matches, the selection is left
        /// unchanged.
        /// </summary>
        private void refreshItem(string name)
        {
            foreach (UISnippet snp in snippets)
            {
                if (snp.Name == name)
                {
                    controlDataGridSignatures.SelectedItems = new List<object>() { snp };
                    break;
                }
            }
        }

        /// <summary>
        /// Snippets with AllowEdit false only get an information box. After an OK edit, the list is
        /// rebuilt and the row is found again by the edited name, because RefreshList replaces
        /// every wrapper object.
        /// </summary>
        private void modify(UISnippet snippet)
        {
            if (!snippet.Snippet.AllowEdit)
            {
                MessageBox.Show(this, snippet.Snippet.Type == SnippetType.Signature
                    ? Resources.UI.Forms.SignatureIsNotAllowedToModify
                    : Resources.UI.Forms.QuickTextIsNotAllowedToModify,
                    Resources.UI.Controls_base.Edit, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (var sigForm = new formEditSignature(snippet.Snippet))
            {
                sigForm.ShowDialog(this);
                if (sigForm.DialogResult == DialogResult.OK)
                {
                    RefreshList();
                    refreshItem(sigForm.Signature.Name);
                    wasChanged = true;
                }
            }
        }

        /// <summary>
        /// Pushes empty content through Program.Snippets first, blocking on the result; a false
        /// result stops before any local change. Account-bound snippets are kept with an empty
        /// Body. Others are removed from Program.Snippets, and from the list only if that removal
        /// returns true.
        /// </summary>
        void remove(UISnippet snippet)
        {
            if (!snippet.Snippet.AllowEdit)
            {
                MessageBox.Show(this, snippet.Snippet.Type == SnippetType.Signature
                    ? Resources.UI.Forms.SignatureIsNotAllowedToRemove
                    : Resources.UI.Forms.QuickTextIsNotAllowedToRemove,
                    Resources.UI.Controls_base.Remove, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Update on server
            if (!Program.Snippets.SaveServerSignatureContentAsync(snippet.Snippet, string.Empty).ConfigureAwait(false).GetAwaiter().GetResult())
                return;

            // Remove signature
            if (snippet.Snippet.Account != null)
            {
                snippet.Snippet.Body = string.Empty;

                RefreshList();
                refreshItem(snippet.Snippet.Name);
                wasChanged = true;
            }
            else if (Program.Snippets.Remove(snippet.Snippet))
            {
                snippets.Remove(snippet);
                wasChanged = true;
            }
        }

        /// <summary>
        /// The list is filled and its first row selected here rather than in the constructor.
        /// Selecting that row starts the first preview load.
        /// </summary>
        private void formSignatures_Load(object sender, EventArgs e)
        {
            RefreshList();
            controlDataGridSignatures.SelectFirst();
            if (!UIUtils.DesignMode)
            {
                // Gives a one-pixel margin around each child, next to the Paint handlers that draw
                // a rectangle for that child.
                doubleBufferPanel1.Padding = new Padding(1);
                doubleBufferPanel2.Padding = new Padding(1);
            }

            ActiveControl = controlDataGridSignatures;
        }

        /// <summary>
        /// Forwards only the key code, without modifiers, so Escape or Enter pressed inside the
        /// preview also closes the form.
        /// </summary>
        private void cefWebBrowserEx_KeyDown(object sender, KeyEventArgs e)
        {
            if (ProcessDialogKey(e.KeyCode))
                e.Handled = true;
        }

        private void controlDataGridSignatures_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes only the first selected snippet, whereas the toolbar Delete removes
            // all of them. The list is rebuilt afterwards either way.
            if (e.KeyCode == Keys.Delete)
            {
                foreach (UISnippet signature in controlDataGridSignatures.SelectedItems)
                {
                    remove(signature);
                    break;
                }

                RefreshList();
                return;
            }

            // Enter edits the first selected snippet. It reaches this handler because
            // PreviewKeyDown marks Enter as an input key.
            if (e.KeyCode == Keys.Enter)
            {
                foreach (UISnippet signature in controlDataGridSignatures.SelectedItems)
                {
                    modify(signature);
                    break;
                }
            }
        }

        private void controlDataGridSignatures_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                e.IsInputKey = true;
        }

        private void controlDataGridSignatures_CellDoubleClicked(object sender, DataGridCellClickedEventArgs e)
        {
            modify((UISnippet)e.BoundObject.EnsureNotNull());
        }

        private void controlDataGridSignatures_SelectedIndicesChanged(object sender, EventArgs e)
        {
            // Navigating to a blank page resets the preview; the snippet content is written only
            // once LoadEnd fires.
            cefWebBrowserEx.Load("about:blank");
            stripButton_Delete.Enabled = controlDataGridSignatures.SelectedItemsCount > 0;
            // QR export is enabled only if at least one selected snippet has no Account, the same
            // filter the export click applies.
            stripButton_QRExport.Enabled = controlDataGridSignatures.SelectedItems
                .Cast<UISnippet>().Select(s => s.Snippet).Where(s => s.Account == null).Any();
        }

        /// <summary>
        /// Uses only the first selected snippet: its styles are inserted before its body. When
        /// ReplaceEmoticonsOnRead is set, emoticons are replaced using this form's scale factor.
        /// With no selection the page stays blank.
        /// </summary>
        private void InsertSignature()
        {
            foreach (UISnippet snippet in controlDataGridSignatures.SelectedItems)
            {
                cefWebBrowserEx.InsertStyle(snippet.Snippet.Styles);

                string sigContent = snippet.Snippet.Body;
                if (Program.Settings.ReplaceEmoticonsOnRead)
                    sigContent = Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(sigContent, ScaleUtils.GetScaleFactor(this));

                cefWebBrowserEx.SetInnerHtml(sigContent);
                break;
            }
        }

        private void doubleBufferPanel2_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            CommonPaintUtils.DrawControlRectangle(g, cefWebBrowserEx);
        }

        private void doubleBufferPanel1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            CommonPaintUtils.DrawControlRectangle(g, controlDataGridSignatures);
        }

        private void stripButton_New_Click(object sender, EventArgs e)
        {
            // Same flow as modify, but the editor is created from the list's SnippetType to make a
            // new snippet.
            using (var sigForm = new formEditSignature(type))
            {
                sigForm.ShowDialog(this);
                if (sigForm.DialogResult == DialogResult.OK)
                {
                    RefreshList();
                    refreshItem(sigForm.Signature.Name);
                    wasChanged = true;
                }
            }
        }

        private void stripButton_Import_Click(object sender, EventArgs e)
        {
            try
            {
                var openFileDialog = new OpenFileDialog();
                openFileDialog.DefaultExt = "html";
                openFileDialog.Filter = string.Format("{0} (*.htm, *.html)|*.htm;*.html", Resources.UI.Forms.HTMLFile);
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = true;

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string file in openFileDialog.FileNames)
                    {
                        // Each file becomes a snippet named after the file without its extension,
                        // made unique against every snippet in Program.Snippets. If "Work.html" is
                        // imported while "Work" and "Work_1" exist, the loop tries "Work_1", then
                        // settles on "Work_2".
                        string name = file;
                        using (var fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete))
                        {
                            Snippet signature = Snippet.FromStream(fs, type);
                            name = signature.Name = Path.GetFileNameWithoutExtension(file);

                            int i = 1;
                            while (Program.Snippets.Where(s => s.Name == name).Any())
                            {
                                name = $"{signature.Name}_{i++}";
                            }

                            signature.Name = name;
                            Program.Snippets.Add(signature);
                        }
                    }

                    // Runs only after every chosen file was read; an exception from any file skips
                    // the refresh and shows the error message instead.
                    RefreshList();
                    wasChanged = true;
                }

                openFileDialog.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.UI.Forms.ErrorWhenOpeningFile + ex.Message,
                    Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void stripButton_SaveAs_Click(object sender, EventArgs e)
        {
            IEnumerable<UISnippet> selectedItems = controlDataGridSignatures.SelectedItems.Cast<UISnippet>();
            if (!selectedItems.Any())
                return;

            // One selected snippet goes to the single-snippet save; several go to the batch save.
            if (selectedItems.Count() == 1)
                CommonOperations.SaveSignatureAs(this, selectedItems.First().Snippet);
            else
                CommonOperations.SaveSignaturesAs(this, selectedItems.Select(t => t.Snippet));
        }

        private void stripButton_QRExport_Click(object sender, EventArgs e)
        {
            // Account-bound snippets are filtered out; if nothing remains, no dialog opens.
            var snippets = controlDataGridSignatures.SelectedItems.Cast<UISnippet>().Select(s => s.Snippet).Where(s => s.Account == null).ToList();
            if (snippets.Count == 0)
                return;

            using (FormSnippetsQRExport form = new FormSnippetsQRExport(snippets))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// A FormQRExport variant whose exporter sends exactly the given snippets. Its captions and
        /// the include-uses option depend on the first snippet's type.
        /// </summary>
        private class FormSnippetsQRExport : FormQRExport
        {
            private readonly List<Snippet> snippets;
            private readonly ControlCheckBox checkIncludeUses;

            private FormSnippetsQRExport()
            {
                checkIncludeUses = new ControlCheckBox() { Checked = true, Text = Resources.UI.QRCodeExport.Signatures_IncludeUsesOption };

                labelCaption.Text = Resources.UI.QRCodeExport.Signatures_Title;
                labelDescription.Text = Resources.UI.QRCodeExport.Signatures_Description;
                panelOptions.Controls.Add(checkIncludeUses);
            }

            public FormSnippetsQRExport(List<Snippet> snippets)
                : this()
            {
                this.snippets = snippets;

                // Quick texts hide the include-uses checkbox, and GetExporter checks Visible, so
                // IncludeSignatureUses is then always false.
                if (snippets.Count > 0 && snippets[0].Type == SnippetType.Quicktext)
                {
                    labelCaption.Text = Resources.UI.QRCodeExport.Quicktexts_Title;
                    labelDescription.Text = Resources.UI.QRCodeExport.Quicktexts_Description;
                    checkIncludeUses.Visible = false;
                }
            }

            protected override SettingsExport GetExporter()
            {
                return new SettingsExport()
                {
                    ExplicitSnippets = snippets.ToList(),
                    ExportSignaturesAndTemplates = ExportSet.Yes,
                    IncludeTemplates = false,
                    ExportQuickTexts = true,
                    IncludeSignatureUses = checkIncludeUses.Visible && checkIncludeUses.Checked
                };
            }
        }

        private void stripButton_Edit_Click(object sender, EventArgs e)
        {
            if (controlDataGridSignatures.SelectedItems.FirstOrDefault() is UISnippet signature)
                modify(signature);
        }

        /// <summary>
        /// Does nothing when offline. Exceptions other than TargetInvocationException propagate out
        /// of the handler; for that one, the inner exception's message is shown when present.
        /// </summary>
        private void stripButton_Refresh_Click(object sender, EventArgs e)
        {
            if (!Program.AccountManager.IsOnline)
                return;

            List<object> backupItems = controlDataGridSignatures.SelectedItems.ToList();

            try
            {
                Program.LongOperationService.InitOperation(Resources.UI.Forms.SignatureDownloadTitle, ct =>
                {
                    Program.Snippets.RefreshServerSignaturesAsync(Program.AccountManager.AllAccounts.OfType<IServerSignaturesAccount>(), ct).ConfigureAwait(false).GetAwaiter().GetResult();
                });
            }
            catch (TargetInvocationException ex)
            {
                MessageBox.Show(this, ex.InnerException?.Message ?? ex.Message);
            }

            // The list is rebuilt even after an error, and the selection captured beforehand is
            // reassigned to the grid.
            RefreshList();
            controlDataGridSignatures.SelectedItems = backupItems;
        }

        private void stripButton_Delete_Click(object sender, EventArgs e)
        {
            // Iterates over a copy of the selection, because remove can take items out of the
            // bound list while the loop runs.
            foreach (UISnippet item in new List<UISnippet>(controlDataGridSignatures.SelectedItems.Cast<UISnippet>()))
                remove(item);

            RefreshList();
        }
    }
}
