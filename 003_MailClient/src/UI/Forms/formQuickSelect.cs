/*
 * Shows a small popup search box. The caller supplies a suggestion provider, a placeholder, an
 * image list and an optional preselected value. Choosing a suggestion, or pressing Enter while a
 * preselected value is present, sets SelectedValue and closes with DialogResult.OK. Escape closes
 * with Cancel. Losing activation closes the popup after a short delay. OnLoad sizes the window to
 * the text box height plus borders and centers it over the parent.
 */
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Forms;
using MailClient.UI.Controls.TextBox;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.Common.UI.ImageList;
using MailClient.Common.UI;
using System.Threading.Tasks;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI.Forms
{
    internal class formQuickSelect : BorderlessBaseForm
    {
        /// <summary>
        /// Reacts when a non-client deactivation arrives (wParam 0) or when any app activation
        /// message arrives. Every message still reaches base.WndProc afterwards.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_NCACTIVATE = 134
            // WM_ACTIVATEAPP = 28
            if (m.Msg == 134 && m.WParam.ToInt32() == 0 || m.Msg == 28)
            {
                // Activation changed, close the form
                _ = Task.Run(async () =>
                {
                    await Task.Delay(250); // some time for the dialog actually to activate
                    // The delay runs on a pool thread, so Close is marshalled back to the form's
                    // thread.
                    this.SafeBeginInvoke(this.Close);
                });
            }

            base.WndProc(ref m);
        }


        public formQuickSelect(Func<string, Suggestion[]> suggestionProvider, string placeholder, ImageList imagelist, object? preselectedValue = null)
        {
            InitializeComponent();

            textbox_QuickSearch.BorderStyle = BorderStyle.None;
            textbox_QuickSearch.PlaceholderText = placeholder;
            textbox_QuickSearch.ImageList = imagelist;
            textbox_QuickSearch.PreselectedValue = preselectedValue;
            textbox_QuickSearch.SuggestionProvider = suggestionProvider;

            // These assignments run after InitializeComponent, so they replace its ControlBox and
            // border settings.
            requestedHeaderHeight = 0;
            ControlBox = true;
            ShowCloseButton = false;

            // On macOS the window has no border and no title. Elsewhere it is a fixed tool window.
            if (OperatingSystem.IsMacOS())
            {
                this.ControlBox = false;
                this.HideTitle = true;
                this.FormBorderStyle = FormBorderStyle.None;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            }
        }


        protected override CreateParams CreateParams => CommonUIUtils.DropShadow(base.CreateParams);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Form parentForm = ParentForm ?? Owner;

            const int maxWidth = 800;
            // Border thickness is counted on both top and bottom of the height.
            int border = OperatingSystem.IsMacOS() ? 2 : getCurrentBorderSize();

            // Clamp width
            if (parentForm is not null)
            {
                // Width is 80% of the parent's client width, capped at 800. A 1200-wide client
                // gives min(800, 960) = 800; a 600-wide client gives 480.
                this.Size = new(Math.Min(maxWidth, (int)(parentForm.ClientSize.Width * 0.8)),
                                textbox_QuickSearch.Height + 2 * border);

                // Center
                this.Location = new(parentForm.Left + (parentForm.Width - this.Width) / 2,
                                    parentForm.Top + (parentForm.Height - this.Height) / 2);
            }
            else
            {
                // With no parent, the 800 cap is scaled for the form's DPI and used directly, and
                // the location is left unchanged.
                this.Size = new(ScaleUtils.Scale(this, maxWidth),
                                textbox_QuickSearch.Height + 2 * border);
            }

            this.Padding = new(2);

            // Round corners
            CommonUIUtils.SetRoundedCorners(this, 4);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape || keyData.IsCloseWindow())
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }

            // Enter accepts the preselected value directly. Without one, Enter goes to base
            // handling.
            if (keyData == Keys.Enter && textbox_QuickSearch.PreselectedValue is not null)
            {
                SelectedValue = textbox_QuickSearch.PreselectedValue;

                DialogResult = DialogResult.OK;
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnDrawCaption(DrawCaptionEventArgs args)
        {
            // Marked handled before the base call, so the base sees the caption as already drawn.
            args.Handled = true;
            base.OnDrawCaption(args);
        }

        public object? SelectedValue { get; private set; }

        protected override void setTheme(Common.UI.Themes.IColorTheme theme)
        {
            base.setTheme(theme);

            // Set after base.setTheme, so this is the last value written to the focused border
            // color.
            textbox_QuickSearch.FocusedBorderColor = Color.Transparent;
        }

        private void textbox_QuickSearch_SuggestionChosen(object sender, SuggestionChosenEventArgs e)
        {
            // The chosen suggestion's Value becomes the dialog result, whatever its type.
            SelectedValue = e.Suggestion.Value;

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formQuickSelect));
            textbox_QuickSearch = new ControlQuickSelectSuggestionTextBox();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // textbox_QuickSearch
            // 
            resources.ApplyResources(textbox_QuickSearch, "textbox_QuickSearch");
            textbox_QuickSearch.ImageListTint = Color.FromArgb(153, 153, 153);
            textbox_QuickSearch.Name = "textbox_QuickSearch";
            textbox_QuickSearch.SuggestionProvider = null;
            textbox_QuickSearch.SuggestionChosen += textbox_QuickSearch_SuggestionChosen;
            // 
            // formQuickSelect
            // 
            resources.ApplyResources(this, "$this");
            ControlBox = false;
            Controls.Add(textbox_QuickSearch);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "formQuickSelect";
            ShowIcon = false;
            ShowInTaskbar = false;
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        private IContainer components;
        private ControlQuickSelectSuggestionTextBox textbox_QuickSearch;
    }
}
