/*
 * Edits one category in a dialog: its name, an optional color, a keyboard shortcut and which item
 * types it applies to. The color is kept as a nullable RGB value; every write through Color
 * redraws the swatch in pictureBoxColor. While auto preset is on, name edits recolor the category
 * from the name. Picking a color by hand, or assigning an Exchange or SmarterMail account, turns
 * auto preset off. Closing with OK runs the built-in checks first and then raises ValidateResult,
 * and any failure keeps the form open.
 */
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.UI.Controls.SettingsControls;
using MailClient.UI.Shortcuts;
using MailClient.UI.Controls;
using System;
using System.Linq;
using System.Windows.Forms;
using MailClient.Protocols.Exchange;
using System.Drawing;
using MailClient.Common.UI.Controls;
using MailClient.Protocols.Gdata;
using MailClient.Protocols.SmarterMail;
using MailClient.UI.Categories;
using MailClient.Storage.Application;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Resources.Categories;
using static MailClient.Resources.UI.Shortcuts;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
    public partial class FormCategory : BorderlessBaseForm
    {
        /// <summary>
        /// ORed into the key only in UIShortcut.Text before formatting; neither the Shortcut
        /// property nor ChangeCurrentShortcut adds it.
        /// </summary>
        const Keys Modifier = (Keys)0x80000;

        /// <summary>
        /// Category color as RGB in the low 24 bits with no alpha, or null for no color; alpha is
        /// added back when drawing and masked off when a picked color is stored.
        /// </summary>
        private Int32? color;

        private ItemType requiredParents;

        /// <summary>
        /// While true, textBoxName_TextChanged recolors the category from the name.
        /// </summary>
        private bool autoUpdatePreset;

        /// <summary>
        /// Backing field for Shortcut; Keys.None means no shortcut.
        /// </summary>
        private Keys shortcut;

        private IAccountWithCategoriesManagement account;

        /// <summary>
        /// Sets the random color and the flag through their fields, not their properties, so the
        /// AutoUpdatePreset setter does not recolor from the name here.
        /// </summary>
        public FormCategory(bool autoUpdatePreset)
        {
            InitializeComponent();
            color = CategoryManager.GetRandomColor();
            this.autoUpdatePreset = autoUpdatePreset;
        }

        public FormCategory()
            : this(false)
        { }

        /// <summary>
        /// The setter refreshes the input text only when the key actually changes, so assigning the
        /// same key again leaves the box untouched.
        /// </summary>
        public Keys Shortcut
        {
            get => shortcut;
            set
            {
                if (shortcut != value)
                {
                    shortcut = value;
                    // Formats the raw key value through ShortcutManager; its validity flag is
                    // discarded here.
                    this.text_Shortcuts_Input.Text = ShortcutManager.GetSequenceString((Int32)Shortcut, out _);
                }
            }
        }

        /// <summary>
        /// Enables or disables the removable shortcut box, which wraps text_Shortcuts_Input
        /// together with its remove button.
        /// </summary>
        public bool EnableShortcut
        {
            get => this.text_Shortcut_Removable.Enabled;
            set => this.text_Shortcut_Removable.Enabled=value;
        }

        public bool AutoUpdatePreset
        {
            get => autoUpdatePreset;
            set
            {
                if (autoUpdatePreset != value)
                {
                    autoUpdatePreset = value;
                    // Only the switch from false to true recolors; the color is derived from the
                    // trimmed name, so surrounding spaces do not change the input. Switching to
                    // false keeps the current color.
                    if (autoUpdatePreset)
                        Color = CategoryManager.GetPseudoRandomColor(textBoxName.Text.Trim());
                }
            }
        }

        /// <summary>
        /// Draws a new bitmap the size of the picture box and sets it as its Image. With a color,
        /// it draws a one-pixel border in the preset's NonactiveEventBorder and fills the inside
        /// with ActiveBackgroundLeft. With null, it draws white with a red diagonal and a black
        /// border.
        /// </summary>
        protected void CacheColor(Int32? color)
        {
            const Int32 x = 0, y = 0;
            var width = pictureBoxColor.Width;
            var height = pictureBoxColor.Height;
            // The size is read at call time, so the swatch matches the box only as large as it was
            // when drawn.
            var bitmap = new Bitmap(width, height);

            using (var g = Graphics.FromImage(bitmap))
            {
                var rect = new Rectangle(x, y, width, height);
                if (color.HasValue)
                {
                    // Stored values carry no alpha, so ORing 0xff000000 makes the color opaque,
                    // e.g. 0x3366CC becomes 0xFF3366CC.
                    var cp = new ColorPreset(System.Drawing.Color.FromArgb(unchecked((Int32)0xff000000) | color.Value));
                    // Width - 1 and Height - 1 keep the outline inside the bitmap; a 20x20 box
                    // gets a border from 0 to 19.
                    using (var pen = new Pen(cp.NonactiveEventBorder))
                        g.DrawRectangle(pen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
                    using (var sb = new SolidBrush(cp.ActiveBackgroundLeft))
                    {
                        // Shrinks the fill by one pixel per side, e.g. 20x20 at (0,0) becomes
                        // 18x18 at (1,1), so the border stays visible.
                        rect.Inflate(-1, -1);
                        g.FillRectangle(sb, rect);
                    }
                }
                else
                {
                    using (var sb = new SolidBrush(System.Drawing.Color.White))
                        g.FillRectangle(sb, rect);

                    // The smoothing mode is saved and restored so that only the diagonal is
                    // antialiased and the border stays crisp.
                    var mode = g.SmoothingMode;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // Runs from the bottom-left corner to the top-right corner; rect.Left is 0
                    // here, so Width - 1 is the right edge.
                    using (var pen = new Pen(System.Drawing.Color.Red))
                        g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Width - 1, 0);
                    g.SmoothingMode = mode;

                    using (var pen = new Pen(System.Drawing.Color.Black))
                        g.DrawRectangle(pen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
                }
            }
            pictureBoxColor.Image = bitmap;
        }

        private void ChangeColor()
        {
            // Passes the current color to the picker as opaque, or as Transparent when no color is
            // set.
            var col = color.HasValue ? System.Drawing.Color.FromArgb(unchecked((Int32)0xff000000) | color.Value) : System.Drawing.Color.Transparent;

            DialogResult result;
            // Chooses the picker by account type: the Gmail label picker for GdataAccount, the EWS
            // picker for Exchange and SmarterMail accounts, and the common color dialog for any
            // other account.
            if (Account is GdataAccount)
            {
                using (var dialog = new FormGmailLabelColorPicker
                {
                    SelectedColor = col
                })
                {
                    result = dialog.ShowDialog();
                    col = dialog.SelectedColor;
                }
            }
            else if (Account is ExchangeAccount || Account is SmarterMailSettingsAccount)
            {
                using (var dialog = new FormEWSLabelColorPicker
                {
                    SelectedColor = col
                })
                {
                    result = dialog.ShowDialog();
                    col = dialog.SelectedColor;
                }
            }
            else
                result = CommonUIUtils.ShowColorDialog(this, ref col);

            // A manual pick turns off auto preset so that later name edits keep it. Transparent or
            // Empty stores null; any other color is masked to RGB, e.g. 0xFF3366CC gives 0x3366CC.
            if (result == DialogResult.OK)
            {
                AutoUpdatePreset = false;
                Color = col == System.Drawing.Color.Transparent || col == System.Drawing.Color.Empty ? (Int32?)null : col.ToArgb() & 0x00ffffff;
            }
        }

        /// <summary>
        /// On a change, each flag in the value checks its box and locks it; types absent from the
        /// value are unlocked but keep whatever check state they had.
        /// </summary>
        public ItemType RequiredParents
        {
            get => requiredParents;
            set
            {
                if (requiredParents != value)
                {
                    requiredParents = value;
                    if (requiredParents.HasFlag(ItemType.Events))
                    {
                        checkBoxEvents.Enabled = false;
                        checkBoxEvents.Checked = true;
                    }
                    else
                        checkBoxEvents.Enabled = true;

                    if (requiredParents.HasFlag(ItemType.Contacts))
                    {
                        checkBoxContacts.Enabled = false;
                        checkBoxContacts.Checked = true;
                    }
                    else
                        checkBoxContacts.Enabled = true;

                    if (requiredParents.HasFlag(ItemType.Mails))
                    {
                        checkBoxMails.Enabled = false;
                        checkBoxMails.Checked = true;
                    }
                    else
                        checkBoxMails.Enabled = true;

                    if (requiredParents.HasFlag(ItemType.Tasks))
                    {
                        checkBoxTasks.Enabled = false;
                        checkBoxTasks.Checked = true;
                    }
                    else
                        checkBoxTasks.Enabled = true;
                    
                    if (requiredParents.HasFlag(ItemType.Notes))
                    {
                        checkBoxNotes.Enabled = false;
                        checkBoxNotes.Checked = true;
                    }
                    else
                        checkBoxNotes.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The setter redraws the swatch on every assignment, even when the value is unchanged.
        /// </summary>
        public Int32? Color
        {
            get => color;
            set
            {
                color = value;
                CacheColor(color);
            }
        }

        /// <summary>
        /// Reads trimmed text but writes the value as given.
        /// </summary>
        public string DisplayName
        {
            get => textBoxName.Text.Trim();
            set => textBoxName.Text = value;
        }

        public bool EnableNameEdit
        {
            get => textBoxName.Enabled;
            set => textBoxName.Enabled = value;
        }

        /// <summary>
        /// Raised during an OK close only after the built-in checks pass; a handler sets Valid to
        /// false to keep the form open.
        /// </summary>
        public event EventHandler<ValidationEventArgs> ValidateResult;

        public bool UseContact
        {
            get => checkBoxContacts.Checked;
            set => checkBoxContacts.Checked = value;
        }

        public bool EnableContact
        {
            get => checkBoxContacts.Enabled;
            set => checkBoxContacts.Enabled = value;
        }

        public bool UseMail
        {
            get => checkBoxMails.Checked;
            set => checkBoxMails.Checked = value;
        }

        public bool EnableMail
        {
            get => checkBoxMails.Enabled;
            set => checkBoxMails.Enabled = value;
        }

        public bool UseEvent
        {
            get => checkBoxEvents.Checked;
            set => checkBoxEvents.Checked = value;
        }

        public bool EnableEvent
        {
            get => checkBoxEvents.Enabled;
            set => checkBoxEvents.Enabled = value;
        }

        public bool UseTask
        {
            get => checkBoxTasks.Checked;
            set => checkBoxTasks.Checked = value;
        }

        public bool EnableTask
        {
            get => checkBoxTasks.Enabled;
            set => checkBoxTasks.Enabled = value;
        }

        public bool UseNote
        {
            get => checkBoxNotes.Checked;
            set => checkBoxNotes.Checked = value;
        }

        public bool EnableNote
        {
            get => checkBoxNotes.Enabled;
            set => checkBoxNotes.Enabled = value;
        }

        public class ValidationEventArgs : EventArgs
        {
            /// <summary>
            /// Defaults to true, so with no handler, or a handler that leaves it alone, the close
            /// is accepted.
            /// </summary>
            public bool Valid { get; set; } = true;
        }

        /// <summary>
        /// For Exchange and SmarterMail accounts, a random color from the synchronizer's list
        /// replaces the name-based one if auto preset was on, and auto preset is then turned off.
        /// Other accounts leave auto preset as it is.
        /// </summary>
        public IAccountWithCategoriesManagement Account
        {
            get => account;
            set
            {
                account = value;
                if (account is ExchangeAccount || account is SmarterMailSettingsAccount)
                {
                    if (autoUpdatePreset)
                    {
                        var list = ExchangeCategorySynchronizer.AvailableColors.ToList();
                        // Next(Count) yields 0 to Count - 1; with an empty list it returns 0, and
                        // the indexing then throws.
                        var index = new Random().Next(list.Count);
                        Color = list[(Int32) index];
                    }

                    AutoUpdatePreset = false;
                }
            }
        }

        /// <summary>
        /// ORs one flag for each checked box; e.g. only Mails and Tasks checked gives Mails |
        /// Tasks, and no box checked gives 0.
        /// </summary>
        public ItemType ItemTypes => (UseContact ? ItemType.Contacts : 0) |
                                     (UseMail ? ItemType.Mails : 0) |
                                     (UseEvent ? ItemType.Events : 0) |
                                     (UseTask ? ItemType.Tasks : 0) |
                                     (UseNote ? ItemType.Notes : 0);
        #region Event Handlers
        private void textBoxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The caption uses the untrimmed text, while the color is derived from the trimmed
            // text.
            Text = string.Format(Categories_UI.CategoryFormCaption, textBoxName.Text);
            if (autoUpdatePreset)
                Color = CategoryManager.GetPseudoRandomColor(textBoxName.Text.Trim());
        }

        private void buttonChangeColor_Click(object sender, EventArgs e)
        {
            ChangeColor();
        }

        private void pictureBoxColor_Click(object sender, EventArgs e)
        {
            ChangeColor();
        }

        private void pictureBoxColor_DoubleClick(object sender, EventArgs e)
        {
            ChangeColor();
        }

        /// <summary>
        /// Runs only when closing with OK. It checks, in order, for an empty name, an invalid name
        /// and no selected type; the first failure shows an error and cancels the close.
        /// </summary>
        private void FormCategory_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (string.IsNullOrWhiteSpace(DisplayName))
                {
                    MessageBox.Show(this, Categories_UI.CategoryBoxEmptyText, Categories_UI.CategoryBoxEmptyCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else if (!BaseCommonOperations.IsValidCategoryName(DisplayName))
                {
                    MessageBox.Show(this, Categories_UI.CategoryBoxCommaOrSemicolonInName, Categories_UI.CategoryBoxEmptyCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else if (!UseContact && !UseMail && !UseEvent && !UseTask && !UseNote)
                {
                    MessageBox.Show(this, Categories_UI.CategoryBoxNoTypeText, Categories_UI.CategoryBoxNoTypeCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }

                // External handlers are asked only when every local check has passed.
                if (!e.Cancel)
                {
                    var args = new ValidationEventArgs();
                    ValidateResult?.Invoke(this, args);
                    if (!args.Valid)
                        e.Cancel = true;
                }
            }
        }
        #endregion Event Handlers
        /// <summary>
        /// Wraps a key combination; equality and hash code use only Shortcut, so two instances with
        /// the same key count as equal. Text is formatted once with Modifier ORed in and then
        /// cached, which holds because Shortcut is set only in the constructor.
        /// </summary>
        private class UIShortcut
        {
            string textCache;

            public UIShortcut(Keys shortcut)
            {
                Shortcut = shortcut;
            }

            public Keys Shortcut { get; private set; }

            public string Text
            {
                get
                {
                    if (textCache is null)
                        textCache = ShortcutManager.GetSequenceString((Int32)Modifier | (Int32)Shortcut, out _);
                    return textCache;
                }
            }

            public override int GetHashCode()
            {
                return Shortcut.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return obj is UIShortcut us ? Shortcut.Equals(us.Shortcut) : base.Equals(obj);
            }

            public override string ToString()
            {
                return Text;
            }
        }

        private void text_Shortcut_Input_TextChanged(object sender, TextChangedEventArgs e)
        {
            _=(sender as ControlTextBox);

            // Rewrites whatever was typed with the text of the current Shortcut, so the box only
            // ever shows the captured key.
            this.text_Shortcuts_Input.Text = ShortcutManager.GetSequenceString((Int32)Shortcut, out _);
        }

        private void text_Shortcuts_Input_KeyDown(object sender, KeyEventArgs e)
        {
            ChangeCurrentShortcut(e);
        }

        /// <summary>
        /// A null argument clears the shortcut, as the remove button does. Otherwise the full
        /// KeyData, modifiers included, is checked by ShortcutManager. An invalid combination is
        /// rejected, with a warning only when a non-modifier key is involved, so pressing Ctrl
        /// alone while building a chord stays silent.
        /// </summary>
        private void ChangeCurrentShortcut(KeyEventArgs e)
        {
            if (e != null)
            {
                ShortcutManager.GetSequenceString((Int32)e.KeyData, out var valid);
                if (!valid)
                {
                    if (!ControlSettingsShortcuts.IsModifierOrNone(e.KeyCode))
                        MessageBox.Show(ErrorNotAllowedShortcut3, ErrorNotAllowedShortcutTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    return;
                }

                // Stored before the lookup because the lookup reads this.Shortcut; if
                // UIUtils.FindExistingShortcut reports a match, the shortcut is reset to None.
                this.Shortcut = e.KeyData;
                if (UIUtils.FindExistingShortcut(this, this.Shortcut))
                    this.Shortcut = Keys.None;
            }
            else
                this.Shortcut = Keys.None;
        }

        /// <summary>
        /// The remove button clears the shortcut through the null path of ChangeCurrentShortcut.
        /// </summary>
        private void text_Shortcut_Removable_ButtonClicked(object sender, EventArgs e)
        {
            ChangeCurrentShortcut(null);
        }
    }
}
