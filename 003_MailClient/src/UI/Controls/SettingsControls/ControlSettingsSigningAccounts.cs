/*
 * Shows a settings page with a grid of S/MIME defaults for sending: encrypt, sign and include
 * certificates. It has one group for all accounts and one group per sending address.
 * ReloadAccounts builds the row list from each sending MailAccount's addresses and certificate
 * lookups. Clicks and the Space key toggle rows, keeping the "all accounts" row and the
 * per-address rows of the same kind in step and setting IsDirty. SaveSettings writes each editable
 * row back and then rebuilds the list. ReloadItems must run before ReloadAccounts, because
 * ReloadAccounts adds the default* global rows it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.Security;
using MailClient.Settings;
using CheckBoxRenderer = MailClient.Common.UI.Controls.Renderer.CheckBoxRenderer;

namespace MailClient.UI.Controls.SettingsControls
{
    using Forms = MailClient.Resources.UI.Forms;

    public class ControlSettingsSigningAccounts : ControlSettingsBase
    {
        private const string CheckColumnName = "check";
        private const string AccountColumnName = "AccountName";
        /// <summary>
        /// Italic font for the caption of rows with no usable certificate. It is rebuilt on font
        /// change and also created on first draw if still null.
        /// </summary>
        private Font italicFont;

        System.ComponentModel.IContainer components;
        private SeparatorBox separatorBox_AccountPolicies;
        private Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGrid_Signing_AccountPolicies;
        /// <summary>
        /// Kind of a grid row. NoMatchingCertificate rows carry only a message and are skipped when
        /// saving.
        /// </summary>
        private enum AccountSignItemKind { NoMatchingCertificate, Encrypt, Sign, IncludeCert }
        /// <summary>
        /// One row of the grid. GroupID drives grouping through the grid's GroupBinding,
        /// GroupCaption gives the group title, and Caption is the text bound to the name column.
        /// </summary>
        private abstract class UIPreferenceBase
        {
            public abstract string GroupID {get;}
            public abstract string GroupCaption {get;}
            public AccountSignItemKind Kind { get; }
            public bool IsChecked { get; set; }
            public abstract void SaveSetting();
            protected UIPreferenceBase(AccountSignItemKind kind)
            {
                Kind = kind;
            }
            private string AccountSignItemKindToString(AccountSignItemKind kind)
            {
                // NoMatchingCertificate has two texts: one when the row is exactly a
                // UIGlobalPreference (no sending address has certificates) and one for a single
                // address.
                switch (kind)
                {
                    case AccountSignItemKind.NoMatchingCertificate:
                        if (GetType() == typeof(UIGlobalPreference))
                            return Controls_base.NoAccountWithCertificates;
                        else
                            return Controls_base.NoValidCertificateFoundForAccount;

                    case AccountSignItemKind.Encrypt:
                        return Controls_base.EncryptMessagesByDefault;

                    case AccountSignItemKind.Sign:
                        return Controls_base.DigitallySignMessagesByDefault;

                    case AccountSignItemKind.IncludeCert:
                        return Controls_base.IncludeCertificatesInOutgoingMessages;
                    default:
                        throw new NotSupportedException();
                }
            }
            public string Caption
            {
                get { return AccountSignItemKindToString(Kind); }
            }
        }
        /// <summary>
        /// Row in the "all accounts" group. Its empty GroupID puts every global row in one group,
        /// apart from any account group. It stays editable and saves nothing unless a subclass
        /// overrides that.
        /// </summary>
        private class UIGlobalPreference : UIPreferenceBase
        {
            /// <summary>
            /// Value read at construction, so that saving writes only when the user changed the
            /// box.
            /// </summary>
            protected bool originalValue;
            public UIGlobalPreference(AccountSignItemKind kind)
                : base(kind)
            {}
            public override string GroupID
            {
                get { return string.Empty; }
            }
            public override string GroupCaption
            {
                get { return Forms.AllAccounts; }
            }
            public override void SaveSetting()
            {
            }
            public virtual bool AllowEdit
            {
                get { return true; }
            }
        }
        private class UIEncryptGlobalPreference : UIGlobalPreference
        {
            public UIEncryptGlobalPreference()
                : base(AccountSignItemKind.Encrypt)
            {
                // The setting's current value becomes both the starting state and the baseline for
                // change detection.
                originalValue = IsChecked = Program.Settings.EncryptByDefault;
            }
            public override void SaveSetting()
            {
                if (IsChecked != originalValue)
                    CommonSettings.EncryptByDefault = IsChecked;
            }
            public override bool AllowEdit
            {
                // The server settings decide, by setting name, whether the user may change this
                // default; toggles are ignored when they don't allow it.
                get { return ServerSettings.Instance.IsSettingAllowedToEdit(nameof(Program.Settings.EncryptByDefault)); }
            }
        }
        private class UISignGlobalPreference : UIGlobalPreference
        {
            public UISignGlobalPreference()
                : base(AccountSignItemKind.Sign)
            {
                originalValue = IsChecked = Program.Settings.SignByDefault;
            }
            public override void SaveSetting()
            {
                if (IsChecked != originalValue)
                    Program.Settings.SignByDefault = IsChecked;
            }
            public override bool AllowEdit
            {
                get { return ServerSettings.Instance.IsSettingAllowedToEdit(nameof(Program.Settings.SignByDefault)); }
            }
        }
        private class UIIncludeCertificatesGlobalPreference : UIGlobalPreference
        {
            public UIIncludeCertificatesGlobalPreference()
                : base(AccountSignItemKind.IncludeCert)
            {
                originalValue = IsChecked = Program.Settings.IncludeCertificatesByDefault;
            }
            public override void SaveSetting()
            {
                if (IsChecked != originalValue)
                    Program.Settings.IncludeCertificatesByDefault = IsChecked;
            }
            public override bool AllowEdit
            {
                get { return ServerSettings.Instance.IsSettingAllowedToEdit(nameof(Program.Settings.IncludeCertificatesByDefault)); }
            }
        }
        /// <summary>
        /// Row for one kind of default on one sending address of an account. For
        /// NoMatchingCertificate the row keeps IsChecked false and only shows a message.
        /// </summary>
        private class UIAccountPreference : UIPreferenceBase
        {
            private readonly MailAccount account;
            private readonly MailAddress address;
            private readonly bool originalValue;
            public UIAccountPreference(MailAccount account, MailAddress address, AccountSignItemKind kind)
                : base(kind)
            {
                this.account = account;
                this.address = address;

                // The preset for this address gives the starting state of the matching flag.
                var preset = account.GetSigningEncryptionPreset(address.Address, Program.Settings);
                switch (kind)
                {
                    case AccountSignItemKind.NoMatchingCertificate:
                        break;

                    case AccountSignItemKind.Encrypt:
                        originalValue = IsChecked = preset.EncryptMessages;
                        break;

                    case AccountSignItemKind.Sign:
                        originalValue = IsChecked = preset.SignMessages;
                        break;

                    case AccountSignItemKind.IncludeCert:
                        originalValue = IsChecked = preset.IncludeCertificates;
                        break;

                    default:
                        throw new NotSupportedException();
                }
            }
            public MailAccount Account
            {
                get { return account; }
            }
            public MailAddress Address
            {
                get { return address; }
            }
            public override string GroupID
            {
                get {
                    // Sort key: priority left-padded with zeros to 32 characters, then the
                    // address. Example: priority 42 gives padding floor(log10(42)+1) = 2, so 30
                    // zeros, "42" and then the address. A priority of 0 or less counts as one
                    // digit.
                    var s = account.Configuration.Priority;
                    var padding = s <= 0 ? 1 : (int)Math.Floor(Math.Log(s, 10) + 1);
                    return new string('0', 32 - padding) + s + address.Address;
                }
            }
            public override string GroupCaption
            {
                get { return address.Address; }
            }
            public override void SaveSetting()
            {
                account.Configuration.EnableLog = IsChecked;

                // Re-reads the stored preset and replaces only this row's flag. The three rows of
                // one address save one after another, so each builds on the preset the previous
                // one wrote. A NoMatchingCertificate row reaches the default case and throws,
                // which is why SaveSettings skips those rows.
                var preset = account.GetSigningEncryptionPreset(address.Address, Program.Settings);
                SigningEncryptionPreset newPreset;
                switch (Kind)
                {
                    case AccountSignItemKind.Encrypt:
                        newPreset = preset.WithEncryptMessages(IsChecked);
                        break;

                    case AccountSignItemKind.Sign:
                        newPreset = preset.WithSignMessages(IsChecked);
                        break;

                    case AccountSignItemKind.IncludeCert:
                        newPreset = preset.WithIncludeCertificates(IsChecked);
                        break;

                    default:
                        throw new NotSupportedException();
                }
                account.SetSigningEncryptionPreset(address.Address, newPreset);
            }
            /// <summary>
            /// Stores a whole preset for this row's address, replacing all its flags at once.
            /// </summary>
            public void SaveFromPreset(SigningEncryptionPreset preset)
            {
                account.SetSigningEncryptionPreset(address.Address, preset);
            }
        }

        /// <summary>
        /// Data source of the grid: first the global rows, then the account rows in account order.
        /// </summary>
        private readonly BindableList<UIPreferenceBase> preferenceList = new BindableList<UIPreferenceBase>();
        private UIGlobalPreference defaultEncrypt;
        private UIGlobalPreference defaultSign;
        private UIGlobalPreference defaultIncludeCerts;

        public ControlSettingsSigningAccounts()
        {
            InitializeComponent();

            // In the designer only the layout is built; columns and rows need the running
            // program's settings.
            if (!UIUtils.DesignMode)
            {
                DefineAccountsDataGridColumns();
                ReloadItems();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The cached italic font must follow the control font so message rows render at the
            // right size.
            italicFont = FontCache.CreateFont(this.Font, FontStyle.Italic);
        }

        /// <summary>
        /// Recreates the global rows from the current settings; the grid list picks them up on the
        /// next ReloadAccounts.
        /// </summary>
        public override void LoadSettings()
        {
            base.LoadSettings();
            ReloadItems();
        }

        public override void Reload()
        {
            DefineAccountsDataGridColumns();
            ReloadItems();
        }

        /// <summary>
        /// Rebuilds the grid rows. The grid is detached and held in update mode while
        /// preferenceList is refilled, then bound again.
        /// </summary>
        public void ReloadAccounts()
        {
            dataGrid_Signing_AccountPolicies.BeginUpdate();
            dataGrid_Signing_AccountPolicies.SetDataSource((BindableList<UIPreferenceBase>)null);

            int nValidAccounts = 0;
            // Only mail accounts that can send are listed, ordered by AccountComparer.
            var accounts = Program.AccountManager.Accounts.OfType<MailAccount>().Where(ma => ma.CanSend).Cast<IAccount>().ToList();
            accounts.Sort(AccountComparer.Instance);
            preferenceList.Clear();

            var tempPrefs = new List<UIPreferenceBase>();
            foreach (MailAccount acc in accounts.Cast<MailAccount>())
            {
                foreach (var address in acc.MailAddresses)
                {
                    // An address counts as usable if an encryption certificate is found for it at
                    // the current UTC time.
                    var matchingCert = Program.SecurityManager.TryFindCertificateByEmail(address, CertificateValidationOptions.AllowDatabaseLookup, CertificateFindType.Email, CertificateUseIntent.Encryption, DateTime.UtcNow);

                    var preset = acc.MailConfiguration.SigningEncryptionPresets.ContainsKey(address.Address)
                        ? acc.MailConfiguration.SigningEncryptionPresets[address.Address]
                        : null;

                    // Rows already built in this pass for the same account and address (compared
                    // with ==). They let a repeated address reuse its earlier position instead of
                    // adding new rows.
                    var existing = tempPrefs.OfType<UIAccountPreference>().Where(it => it.Account == acc && it.Address == address).ToList();

                    // New rows go to the end unless an earlier row for the same address is
                    // replaced in place.
                    var i = tempPrefs.Count;
                    // Three editable rows are shown when a certificate exists or the stored preset
                    // already asks to encrypt or sign. Otherwise a single message row is shown.
                    if (matchingCert is not null || (preset is not null && (preset.EncryptMessages || preset.SignMessages)))
                    {
                        // A single earlier message row is removed and its slot is taken by the
                        // three rows.
                        if (existing.Count == 1)
                        {
                            i = tempPrefs.IndexOf(existing[0]);
                            tempPrefs.RemoveAt(i);
                        }

                        // If three rows already exist nothing is added; otherwise the address is
                        // counted and Encrypt, Sign and IncludeCert rows are inserted in that
                        // order.
                        if (existing.Count != 3)
                        {
                            nValidAccounts++;
                            tempPrefs.Insert(i, new UIAccountPreference(acc, address, AccountSignItemKind.Encrypt));
                            tempPrefs.Insert(i + 1, new UIAccountPreference(acc, address, AccountSignItemKind.Sign));
                            tempPrefs.Insert(i + 2, new UIAccountPreference(acc, address, AccountSignItemKind.IncludeCert));
                        }
                    }
                    else
                    {
                        // Three earlier rows shrink to one message row at the same index, and the
                        // address stops counting as valid.
                        if (existing.Count == 3)
                        {
                            nValidAccounts--;
                            i = tempPrefs.IndexOf(existing[0]);
                            tempPrefs.RemoveAt(i);
                            tempPrefs.RemoveAt(i);
                            tempPrefs.RemoveAt(i);
                        }

                        // An existing single message row is kept as is.
                        if (existing.Count != 1)
                        {
                            tempPrefs.Insert(i, new UIAccountPreference(acc, address, AccountSignItemKind.NoMatchingCertificate));
                        }
                    }
                }
            }

            // With at least one usable address the three editable default rows lead the list.
            // Otherwise one global message row says no account has certificates.
            if (nValidAccounts > 0)
            {
                preferenceList.Add(defaultEncrypt);
                preferenceList.Add(defaultSign);
                preferenceList.Add(defaultIncludeCerts);
            }
            else
            {
                preferenceList.Add(new UIGlobalPreference(AccountSignItemKind.NoMatchingCertificate));
            }

            preferenceList.AddRange(tempPrefs);
            dataGrid_Signing_AccountPolicies.EndUpdate();
            dataGrid_Signing_AccountPolicies.SetDataSource(preferenceList);
        }

        public override void SaveSettings()
        {
            base.SaveSettings();

            // Message rows have nothing to save, and UIAccountPreference.SaveSetting throws for
            // their kind.
            foreach (var preference in preferenceList)
            {
                if (preference.Kind == AccountSignItemKind.NoMatchingCertificate)
                    continue;

                preference.SaveSetting();
            }

            // Rebuilding afterwards re-reads the presets just written and repeats the certificate
            // checks.
            ReloadAccounts();
            dataGrid_Signing_AccountPolicies.Invalidate();
        }

        /// <summary>
        /// Two columns: the name column is bound to Caption, and the fixed 25-pixel check column
        /// has no binding and is painted in DrawCell. Neither column is editable in the grid;
        /// changes go through CellClicked and the Space key.
        /// </summary>
        private void DefineAccountsDataGridColumns()
        {
            dataGrid_Signing_AccountPolicies.BeginUpdate();
            dataGrid_Signing_AccountPolicies.Columns.Clear();

            var nameColumn = new Common.UI.Controls.ControlDataGrid.DataGridColumn(AccountColumnName, Forms.AccountName, 220);
            nameColumn.Binding = nameof(UIPreferenceBase.Caption);
            nameColumn.CellSpacing = new Padding(7, 1, 4, 1);
            nameColumn.EditMode = Common.UI.Controls.ControlDataGrid.EditModeType.None;
            dataGrid_Signing_AccountPolicies.Columns.Add(nameColumn);

            var checkColumn = new Common.UI.Controls.ControlDataGrid.DataGridColumn(CheckColumnName, string.Empty, 25);
            checkColumn.UseFixedWidth = true;
            checkColumn.ContentVerticalAlign = Common.UI.Controls.ControlDataGrid.VerticalAlignment.Center;
            checkColumn.CellSpacing = new Padding(4, 1, 5, 1);
            checkColumn.EditMode = Common.UI.Controls.ControlDataGrid.EditModeType.None;
            dataGrid_Signing_AccountPolicies.Columns.Add(checkColumn);

            dataGrid_Signing_AccountPolicies.EndUpdate();
        }

        /// <summary>
        /// Fresh global rows read the current settings and reset their change-detection baselines.
        /// </summary>
        private void ReloadItems()
        {
            defaultEncrypt = new UIEncryptGlobalPreference();
            defaultSign = new UISignGlobalPreference();
            defaultIncludeCerts = new UIIncludeCertificatesGlobalPreference();
        }

        private void dataGrid_Signing_AccountPolicies_NeedGroupTitle(object sender, Common.UI.Controls.ControlDataGrid.DataGridNeedGroupTitleEventArgs e)
        {
            // Each group's title comes from its first row: the all-accounts text for the global
            // group, or the address for an account group.
            e.Text = ((UIPreferenceBase)e.Group[0].EnsureNotNull()).GroupCaption;
        }

        private void dataGrid_Signing_AccountPolicies_CellClicked(object sender, Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs e)
        {
            var columnName = e.Column?.Name;

            // Only clicks on the check column toggle; clicks on the name column do nothing.
            if (columnName != CheckColumnName)
                return;

            if (e.BoundObject is UIGlobalPreference globalPref)
            {
                toggleGlobalPreference(globalPref);
            }
            else if (e.BoundObject is UIAccountPreference accountPref2)
            {
                toggleAccountPreference(accountPref2);
            }
            dataGrid_Signing_AccountPolicies.Invalidate();
        }

        private void dataGrid_Signing_AccountPolicies_ProcessCommandKeys(object sender, KeyEventArgs e)
        {
            // Space toggles the focused row, just as a click on its check box does.
            if (e.KeyCode != Keys.Space)
                return;

            if (dataGrid_Signing_AccountPolicies.FocusedItem is UIGlobalPreference globalPref)
            {
                toggleGlobalPreference(globalPref);
            }
            else if (dataGrid_Signing_AccountPolicies.FocusedItem is UIAccountPreference accountPref2)
            {
                toggleAccountPreference(accountPref2);
            }
            dataGrid_Signing_AccountPolicies.Invalidate();
        }

        /// <summary>
        /// Toggling a global row sets every account row of the same kind to the new value. Nothing
        /// changes if server settings forbid editing that default.
        /// </summary>
        private void toggleGlobalPreference(UIGlobalPreference globalPref)
        {
            if (!globalPref.AllowEdit)
                return;

            globalPref.IsChecked = !globalPref.IsChecked;
            dataGrid_Signing_AccountPolicies.Invalidate();
            IsDirty = true;

            foreach (UIAccountPreference sp in preferenceList.OfType<UIAccountPreference>().Where(i => i.Kind == globalPref.Kind))
            {
                sp.IsChecked = globalPref.IsChecked;
            }
        }

        /// <summary>
        /// Message rows can't be toggled. Other rows obey the same server permission as their
        /// global row.
        /// </summary>
        private void toggleAccountPreference(UIAccountPreference accountPref)
        {
            if (accountPref.Kind != AccountSignItemKind.NoMatchingCertificate)
            {
                // Single throws unless exactly one global row of this kind is in the list, which
                // holds when the three default rows were added.
                var parent = preferenceList.OfType<UIGlobalPreference>().Single(a => a.Kind == accountPref.Kind);
                if (!parent.AllowEdit)
                    return;

                accountPref.IsChecked = !accountPref.IsChecked;

                // When the global row disagrees, it is recomputed: checked only if some account
                // row of this kind is checked and no message row exists. Example: two addresses,
                // one Sign box checked, no message rows, so the global Sign row becomes checked.
                if (parent.IsChecked != accountPref.IsChecked)
                {
                    parent.IsChecked = preferenceList.OfType<UIAccountPreference>().Where(i => i.Kind == accountPref.Kind).Any(i => i.IsChecked) &&
                                       preferenceList.OfType<UIAccountPreference>().All(a => a.Kind != AccountSignItemKind.NoMatchingCertificate);
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Message rows get a blank check cell and an italic caption. Other rows get a check box
        /// centred in the check column, while their name cell keeps the grid's default rendering.
        /// </summary>
        private void dataGrid_Signing_AccountPolicies_DrawCell(object sender, Common.UI.Controls.ControlDataGrid.DrawDataGridCellEventArgs e)
        {
            var pref = (UIPreferenceBase)e.BoundObject.EnsureNotNull();
            if (pref.Kind == AccountSignItemKind.NoMatchingCertificate)
            {
                if (e.Column.Name == CheckColumnName)
                {
                    e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);

                    e.Handled = true;
                }
                else if (e.Column.Name == AccountColumnName)
                {
                    if (italicFont is null)
                        italicFont = FontCache.CreateFont(this.Font, FontStyle.Italic);

                    e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);
                    TextRendererEx.DrawText(e.Graphics, pref.Caption, italicFont, e.ClientBounds, e.TextColor, TextFormatFlags.VerticalCenter);
                    e.Handled = true;
                }
            }
            else if (e.Column.Name == CheckColumnName)
            {
                e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);

                var size = CheckBoxRenderer.GetGlyphSize(this);
                // Centres the glyph: for a 25-pixel-wide cell and a 13-pixel glyph, the left
                // offset is (25-13)/2 = 6.
                var topLeft = new Point(e.ClientBounds.X + ((e.ClientBounds.Width - size.Width) / 2),
                    e.ClientBounds.Y + ((e.ClientBounds.Height - size.Height) / 2));

                CheckBoxRenderer.DrawCheckBox(this, e.Graphics, new Rectangle(topLeft, size), GetCheckboxState(pref));
                e.Handled = true;
            }
        }
        /// <summary>
        /// A checked global row shows as mixed unless every account row of its kind is checked and
        /// no message row exists. An unchecked global row always shows as unchecked. Account rows
        /// show their own state.
        /// </summary>
        private CheckBoxState GetCheckboxState(UIPreferenceBase item)
        {
            if (item is UIGlobalPreference globalPref)
            {
                var innerItems = preferenceList.OfType<UIAccountPreference>().Where(a => a.Kind == item.Kind).ToList();
                var missingCertificateItem = preferenceList.OfType<UIAccountPreference>().Any(a => a.Kind == AccountSignItemKind.NoMatchingCertificate);

                if (item.IsChecked)
                    return innerItems.All(i => i.IsChecked) && !missingCertificateItem ? CheckBoxState.CheckedNormal : CheckBoxState.MixedNormal;
                else
                    return CheckBoxState.UncheckedNormal;
            }
            else
            {
                return item.IsChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the separator box hosting the grid, turns on grouping by the GroupID property,
        /// and wires the key, draw, click and group-title handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsSigningAccounts));
            this.separatorBox_AccountPolicies = new Common.UI.Controls.SeparatorBox();
            this.dataGrid_Signing_AccountPolicies = new Common.UI.Controls.ControlDataGrid.ControlDataGrid();
            this.separatorBox_AccountPolicies.SuspendLayout();
            this.SuspendLayout();
            // 
            // separatorBox_AccountPolicies
            // 
            resources.ApplyResources(this.separatorBox_AccountPolicies, "separatorBox_AccountPolicies");
            this.separatorBox_AccountPolicies.BoxStyle = Common.UI.Controls.SeparatorBox.Style.Double;
            this.separatorBox_AccountPolicies.Controls.Add(this.dataGrid_Signing_AccountPolicies);
            this.separatorBox_AccountPolicies.Name = "separatorBox_AccountPolicies";
            this.separatorBox_AccountPolicies.TabStop = false;
            // 
            // dataGrid_Signing_AccountPolicies
            // 
            this.dataGrid_Signing_AccountPolicies.AllowGroupHeaderSelection = false;
            this.dataGrid_Signing_AccountPolicies.AutomaticallyResizeColumnsToFit = true;
            this.dataGrid_Signing_AccountPolicies.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.dataGrid_Signing_AccountPolicies, "dataGrid_Signing_AccountPolicies");
            this.dataGrid_Signing_AccountPolicies.EditableMode = Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.No;
            this.dataGrid_Signing_AccountPolicies.FullRowSelect = true;
            this.dataGrid_Signing_AccountPolicies.GroupBinding = "GroupID";
            this.dataGrid_Signing_AccountPolicies.HandleGroupsAutomatically = true;
            this.dataGrid_Signing_AccountPolicies.Name = "dataGrid_Signing_AccountPolicies";
            this.dataGrid_Signing_AccountPolicies.UseGroups = true;
            this.dataGrid_Signing_AccountPolicies.ProcessCommandKeys += dataGrid_Signing_AccountPolicies_ProcessCommandKeys;
            this.dataGrid_Signing_AccountPolicies.DrawCell += dataGrid_Signing_AccountPolicies_DrawCell;
            this.dataGrid_Signing_AccountPolicies.CellClicked += dataGrid_Signing_AccountPolicies_CellClicked;
            this.dataGrid_Signing_AccountPolicies.NeedGroupTitle += dataGrid_Signing_AccountPolicies_NeedGroupTitle;
            // 
            // ControlSettingsSigningAccounts
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.separatorBox_AccountPolicies);
            this.Name = "ControlSettingsSigningAccounts";
            this.separatorBox_AccountPolicies.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
