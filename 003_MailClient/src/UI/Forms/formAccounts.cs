/*
 * Implements a single-instance account manager window: a grid on the left lists account
 * configurations ordered by priority, and a details panel on the right hosts one options control
 * per account, created the first time that account is focused and kept for reuse. The grid is
 * bound to accountList, which the form keeps in step with the application's account collection
 * through CollectionChanged and PropertyChanged handlers. Toolbar commands add, remove, reorder,
 * set the default account, and export the selected accounts to an XML file or as a QR code. On
 * closing, the form asks about unsaved edits, validates every options control, clears cached
 * credentials and closes each control with the form's DialogResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using static MailClient.Extensions;
using MailClient.Protocols;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.Protocols.WebCal;
using MailClient.QuickActions;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.RestoreState;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.Utils;
using static MailClient.Storage.ViewModifiers;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// The constructor is private, so every instance is created through ShowAccountProperties,
    /// which keeps at most one window open at a time.
    /// </summary>
    public class formAccounts: BorderlessBaseFormWithToolbar
    {
        #region Form is opened
        /// <summary>
        /// Holds the currently open window so a second ShowAccountProperties call reuses it; it is
        /// cleared in OnFormClosed so the next call builds a fresh form.
        /// </summary>
        private static formAccounts openedForm;

        /// <summary>
        /// Shows properties of a given account. If account is null, select the first account.
        /// </summary>
        public static void ShowAccountProperties(IAccount account)
        {
            // When the window is already open, only the grid selection changes; the preselected
            // sub-account used on first open is not applied on this path.
            if(openedForm != null)
            {
                // The root account's configuration is selected because the grid lists root
                // configurations, not the sub-accounts of a binding configuration.
                if(account != null)
                    openedForm.SelectedAccount = account.GetRootAccount().Configuration;
                // Passes the existing form to CommonUIUtils.Restore instead of creating a second
                // instance.
                CommonUIUtils.Restore(openedForm);
            }
            else
            {
                // The form is registered in openedForm before Show so that a call made while it is
                // loading finds it.
                formAccounts f = new formAccounts();
                openedForm = f;
                if(account != null)
                {
                    // Both are stored because OnLoad can only focus the root row, and
                    // listAccounts_SelectedIndexChanged later uses preselectedAccount to open that
                    // sub-account inside the mail options control.
                    f.preselectedAccount = account.Configuration;
                    f.preselectedAccountRoot = account.GetRootAccount().Configuration;
                }
                f.Show();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Clearing the static reference lets the closed form be collected and makes the next
            // ShowAccountProperties create a new window.
            openedForm = null;
            base.OnFormClosed(e);
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run first because the following lines assign image lists and
        /// visibility to the toolbar buttons it creates.
        /// </summary>
        private formAccounts()
        {
            InitializeComponent();

            stripButton_ActionButton.ImageList = MultiResImageResources.Save;
            stripButton_NewAccount.ImageList = MultiResImageResources.New;
            stripButton_SetAsDefault.ImageList = MultiResImageResources.Star;
            stripButton_MoveUp.ImageList = MultiResImageResources.Up;
            stripButton_MoveDown.ImageList = MultiResImageResources.Down;
            stripButton_SaveAs.ImageList = MultiResImageResources.Save;
            stripButton_QRExport.ImageList = MultiResImageResources.QrcodeTransparent;
            stripButton_Remove.ImageList = MultiResImageResources.Trash;

            // The culture subscription and the checks on export availability are skipped in design
            // mode, where the application singletons they use may not be set up.
            if(!UIUtils.DesignMode)
            {
                Icon = BrandingUtils.ApplicationIcon;
                // This subscription is removed in Dispose; CultureChanger.Instance is a static
                // singleton, so leaving it would keep the form alive.
                CultureChanger.Instance.CultureChanged += Instance_CultureChanged;
                // Export buttons whose feature is unavailable are collapsed, not just disabled, so
                // they take no room on the toolbar.
                if(!FormQRExport.QRExportAvailable)
                    stripButton_QRExport.Visibility = Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Collapsed;
                if(!wizardExport.XmlExportAvailable)
                    stripButton_SaveAs.Visibility = Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Collapsed;
            }

            // Any padding change on panelPadding is forced back to a one-pixel left padding by
            // PanelPadding_PaddingChanged.
            panelPadding.PaddingChanged += PanelPadding_PaddingChanged;
        }

        /// <summary>
        /// Reloads only options controls already created; controls built later are created under
        /// the current culture.
        /// </summary>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            foreach (OptionsControl c in accountToControl.Values)
                CultureChanger.Instance.ReloadUserControl(c);
        }

        /// <summary>
        /// Detaches every handler this form attached to objects that outlive it, so those objects
        /// keep no reference to a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, because accountConfigurations belongs to
            // Program.AccountManager and would otherwise keep this handler, and thus the form,
            // reachable.
            if (!IsDisposed && accountConfigurations != null)
                accountConfigurations.CollectionChanged -= Accounts_CollectionChanged;

            if (disposing)
            {
                CultureChanger.Instance.CultureChanged -= Instance_CultureChanged;

                // Mirrors AddAccountIntoList: each listed configuration and, for a binding
                // configuration, each of its sub-configurations has a handler to remove.
                foreach (IAccountConfiguration accountConfiguration in accountList)
                {
                    accountConfiguration.PropertyChanged -= AccountConfiguration_PropertyChanged;

                    if (accountConfiguration is BindingAccountConfiguration bindingAccountConfiguration)
                    {
                        foreach (IAccountConfiguration subAccountConfiguration in bindingAccountConfiguration.AccountConfigurations)
                            subAccountConfiguration.PropertyChanged -= BindingAccountConfiguration_PropertyChanged;
                    }
                }

                // Options controls placed in panel_Details are disposed with that panel as part of
                // the form's control tree; only those never shown there need disposing here.
                if (components != null)
                {
                    foreach (OptionsControl c in accountToControl.Values)
                    {
                        if (!panel_Details.Controls.Contains(c))
                            c.Dispose();
                    }
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Data grid special handling
        /// <summary>
        /// Recomputes the icon's vertical margin whenever the grid asks, so the 32-pixel icon stays
        /// centred in the row; e.g. an unscaled row height of 52 gives (52 - 32) / 2 = 10, and
        /// integer division rounds an odd leftover down.
        /// </summary>
        private void DataGridAccounts_RefreshMultilineContentPosition(object sender, DataGridRefreshMultilineContentPositionsEventArgs e)
        {
            if(iconColumn != null)
            {
                int vMargin = (dataGridAccounts.CurrentRowHeightUnscaled - ICON_SIZE) / 2;
                iconColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 2, 48, new Padding(12, vMargin, 3, 0), false, SystemColors.ControlText, TextFormatFlags.Default);
            }
        }
        #endregion

        #region List, selecting
        /// <summary>
        /// Cache of one options control per configuration, filled on first selection and kept so
        /// edits survive switching between accounts; entries are removed when an account is
        /// deleted.
        /// </summary>
        private readonly Dictionary<IAccountConfiguration, OptionsControl> accountToControl = new Dictionary<IAccountConfiguration, OptionsControl>();
        /// <summary>
        /// The grid's data source; its order is the display order and is kept sorted by Priority
        /// except during a move up or down.
        /// </summary>
        private readonly BindableList<IAccountConfiguration> accountList = new BindableList<IAccountConfiguration>();
        /// <summary>
        /// Dark gray used both for the names of disabled accounts and for the account type line.
        /// </summary>
        private readonly Color gray = Color.FromArgb(72, 72, 72);
        /// <summary>
        /// Unscaled side length of the avatar icon; the icon column is 16 pixels wider than this.
        /// </summary>
        private const int ICON_SIZE = 32;
        
        /// <summary>
        /// The application-wide collection of configurations, assigned in OnLoad; stays null if the
        /// form is disposed before loading, which Dispose checks.
        /// </summary>
        private JsonConfigurationCollection<IAccountConfiguration> accountConfigurations;
        /// <summary>
        /// Set while buttonMoveUp_Click or buttonMoveDown_Click swap priorities, so the
        /// PropertyChanged handler does not re-sort the list halfway through a swap.
        /// </summary>
        private bool changingPriority;

        /// <summary>
        /// Account shown in the details panel or null if no account is selected.
        /// </summary>
        private IAccountConfiguration SelectedAccount
        {
            // Returns null when nothing is focused or the focused row is not an
            // IAccountConfiguration.
            get { return dataGridAccounts.FocusedItem as IAccountConfiguration; }
            set
            {
                // The update bracket keeps the focus change and the selection reset from
                // repainting the grid in between.
                dataGridAccounts.BeginUpdate();
                dataGridAccounts.FocusedItem = value;
                // If value is not in the grid, FocusedItem stays null and the existing selection
                // is left as it was.
                if(dataGridAccounts.FocusedItem != null)
                {
                    // Replaces a multi-row selection with the single focused row so toolbar
                    // commands act on the shown account only.
                    dataGridAccounts.SelectedRows.Clear();
                    dataGridAccounts.SelectedRows.Add(dataGridAccounts.FocusedIndex);
                }
                dataGridAccounts.EndUpdate();
            }
        }

        /// <summary>
        /// Loading fills the list first, then adds columns and binds the grid, and only at the end
        /// subscribes to collection changes, so accounts added meanwhile are not handled before the
        /// list exists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            setFonts();
            // Web calendar and data file configurations are left out of the list; accounts are
            // added in ascending Priority order, the same order
            // AccountConfiguration_PropertyChanged re-sorts to.
            accountConfigurations = Program.AccountManager.AccountConfigurations;

            //add mail accounts
            foreach(IAccountConfiguration account in accountConfigurations.OrderBy(c => c.Priority))
                if(!(account is WebCalAccountConfiguration || account is DataFileAccountConfiguration))
                    AddAccountIntoList(account);

            // Columns, data source and initial selection are set inside one update bracket so the
            // grid draws once with the final layout.
            dataGridAccounts.BeginUpdate();

            // Icon column: fixed width ICON_SIZE + 16 (48 unscaled) with the image centred; its
            // multi-line position is refreshed by
            // DataGridAccounts_RefreshMultilineContentPosition.
            iconColumn = new DataGridColumn("icon", "Icon", ICON_SIZE + 16)
            {
                UseFixedWidth = true,
                UseBindingImages = true,
                HorizontalAlign = HorizontalAlignment.Center,
                ContentVerticalAlign = VerticalAlignment.Middle
            };
            dataGridAccounts.Columns.Add(iconColumn);

            // The name occupies the first line of the multi-line row; the type column below uses a
            // 52-pixel left padding so its text starts past the icon column.
            accountNameColumn = new DataGridColumn("accountName", "Account name", 100);
            accountNameColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 3, 0, new Padding(0, 6, 3, 0), false, SystemColors.ControlText, TextFormatFlags.Default);
            dataGridAccounts.Columns.Add(accountNameColumn);

            accountTypeColumn = new DataGridColumn("accountType", "Account type", 100);
            // Account type is drawn on the second line; its colour is chosen per cell in
            // dataGridAccounts_CellNeedForegroundColor.
            accountTypeColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 1, 0, new Padding(52, 4, 3, 0), false, gray, TextFormatFlags.Default);
            dataGridAccounts.Columns.Add(accountTypeColumn);

            // Binding the list fires the focus-changed handler, which creates and shows the
            // options control for whatever row gets focus.
            dataGridAccounts.SetDataSource(accountList);
            if(accountList.Count > 0)
            {
                // A preselected root that is not in the list leaves FocusedIndex negative, so the
                // first row is selected as fallback.
                if(preselectedAccountRoot != null)
                    SelectedAccount = preselectedAccountRoot;
                if(dataGridAccounts.FocusedIndex < 0)
                    dataGridAccounts.SelectFirst();
            }
            // Gives the grid keyboard focus so arrow keys move between accounts straight away.
            dataGridAccounts.Select();

            dataGridAccounts.EndUpdate();

            // Subscribed only after the list is filled, so the initial accounts are not added
            // twice.
            accountConfigurations.CollectionChanged += Accounts_CollectionChanged;

            // Initial button state depends on the selection made above.
            updateButtonsEnabledState();
        }

        /// <summary>
        /// Both are set only by ShowAccountProperties on first open; preselectedAccount is cleared
        /// once it has been used.
        /// </summary>
        IAccountConfiguration preselectedAccountRoot, preselectedAccount;

        private bool settingPadding;
        /// <summary>
        /// Setting Padding here raises PaddingChanged again; settingPadding stops that nested call
        /// from recursing.
        /// </summary>
        private void PanelPadding_PaddingChanged(object sender, EventArgs e)
        {
            if(settingPadding)
                return;

            settingPadding = true;
            panelPadding.Padding = new Padding(1, 0, 0, 0);
            settingPadding = false;
        }

        /// <summary>
        /// Escape closes the form like the window's close button, so the usual FormClosing checks
        /// for unsaved changes still run.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            var eventArgs = new KeyEventArgs(keyData);
            if (eventArgs.KeyCode == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            setFonts();
        }
        #endregion

        #region Fonts
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Both fonts are 10% larger than the form font; the semibold one marks the default
        /// account's name in dataGridAccounts_CellNeedFont, e.g. a 9 pt form font gives 9.9 pt
        /// account names.
        /// </summary>
        private void setFonts()
        {
            boldFont = FontCache.TryCreateSemiboldFont(Font.Name, Font.SizeInPoints * 1.1f);
            accountFont = FontCache.CreateFont(Font.FontFamily, Font.SizeInPoints * 1.1f);
        }
        #endregion

        #region Add and remove accounts
        /// <summary>
        /// Every configuration added here has PropertyChanged handlers that RemoveAccountFromList
        /// and Dispose must detach again.
        /// </summary>
        private void AddAccountIntoList(IAccountConfiguration accountConfiguration)
        {
            accountList.Add(accountConfiguration);
            // Watches Priority changes so the list can be re-sorted when priorities change outside
            // this form's move buttons.
            accountConfiguration.PropertyChanged += AccountConfiguration_PropertyChanged;

            if (accountConfiguration is BindingAccountConfiguration bindingAccountConfiguration)
            {
                foreach (IAccountConfiguration subAccountConfiguration in bindingAccountConfiguration.AccountConfigurations)
                    subAccountConfiguration.PropertyChanged += BindingAccountConfiguration_PropertyChanged;
            }
        }

        /// <summary>
        /// Does not touch accountToControl; callers remove the options control entry separately.
        /// </summary>
        private void RemoveAccountFromList(IAccountConfiguration accountConfiguration)
        {
            accountList.Remove(accountConfiguration);
            accountConfiguration.PropertyChanged -= AccountConfiguration_PropertyChanged;

            if (accountConfiguration is BindingAccountConfiguration bindingAccountConfiguration)
            {
                foreach (IAccountConfiguration subAccountConfiguration in bindingAccountConfiguration.AccountConfigurations)
                    subAccountConfiguration.PropertyChanged -= BindingAccountConfiguration_PropertyChanged;
            }
        }

        /// <summary>
        /// Sub-account changes only affect how the row is drawn, so only Enabled triggers a
        /// repaint, posted through Marshalling.SafeBeginInvoke against this form.
        /// </summary>
        private void BindingAccountConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(AccountConfiguration.Enabled))
            {
                Marshalling.SafeBeginInvoke(this, delegate()
                {
                    dataGridAccounts.Invalidate();
                });
            }
        }

        /// <summary>
        /// Re-sorts the whole list by ascending Priority on any outside priority change; during a
        /// move button swap the list order is adjusted by hand instead.
        /// </summary>
        private void AccountConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(AccountConfiguration.Priority))
            {
                if(!changingPriority)
                {
                    accountList.Sort(Comparer<IAccountConfiguration>.Create((x, y) => x.Priority.CompareTo(y.Priority)));
                }
            }
        }

        /// <summary>
        /// The whole update is posted through Marshalling.SafeBeginInvoke, so the list, the grid
        /// and the buttons are changed from the form and not from the code raising the event.
        /// </summary>
        private void Accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IAccountConfiguration> e)
        {
            Marshalling.SafeBeginInvoke(this, delegate()
            {
                bool anythingChanged = false;
                bool focusedAccountWasRemoved = false;
                if(e.Action == NotifyCollectionChangedAction.Add)
                {
                    // A null NewItems or OldItems is treated as an empty batch.
                    foreach(IAccountConfiguration config in e.NewItems ?? Array.Empty<IAccountConfiguration>())
                    {
                        // Only web calendar configurations are skipped here, while OnLoad also
                        // leaves out data file configurations.
                        if (config is WebCalAccountConfiguration)
                            continue;

                        AddAccountIntoList(config);
                        anythingChanged = true;
                        // After any addition, the last row gets selected below, which is where a
                        // newly added account appears.
                        focusedAccountWasRemoved = true;
                    }
                }
                else if(e.Action == NotifyCollectionChangedAction.Remove)
                {
                    // The Contains check skips accounts this form has already removed itself, as
                    // deleteAccount does before this handler runs, so nothing is removed twice.
                    foreach(IAccountConfiguration account in e.OldItems ?? Array.Empty<IAccountConfiguration>())
                    {
                        if(accountList.Contains(account))
                        {
                            RemoveAccountFromList(account);
                            accountToControl.Remove(account);
                            anythingChanged = true;
                            // Compared against the grid's current focus, so removing an unfocused
                            // account keeps the current selection.
                            focusedAccountWasRemoved = SelectedAccount == account;
                        }
                    }
                }
                if(anythingChanged)
                {
                    // Selection moves to the last row both after additions and when the focused
                    // account disappeared.
                    if(focusedAccountWasRemoved)
                        dataGridAccounts.SelectLast();
                    updateButtonsEnabledState();
                }
            });
        }

        /// <summary>
        /// The account whose options control is currently visible; compared with the focused item
        /// to skip redundant focus events.
        /// </summary>
        IAccountConfiguration currentAccount;

        /// <summary>
        /// Swaps the control shown in panel_Details: creates and caches it on first use, themes and
        /// shows it, hides the previous one, then records the new current account.
        /// </summary>
        private void listAccounts_SelectedIndexChanged(object sender, DataGridFocusedIndexChangedEventArgs e)
        {
            IAccountConfiguration account = dataGridAccounts.FocusedItem as IAccountConfiguration;
            if(account == currentAccount)
                return;

            // The suspender keeps layout suspended on panel_Details and on any new control while
            // controls are added and docked, and is disposed in the finally block.
            LayoutSuspender suspender = new LayoutSuspender(panel_Details, false);
            try
            {
                if(account != null)
                {
                    bool controlWasAdded = false;
                    // A cached control is reused with its unsaved edits; a new one is built from
                    // the live account looked up by ConfigurationUID.
                    if(!accountToControl.TryGetValue(account, out OptionsControl c))
                    {
                        // this control will need to be created
                        c = OptionsControlFactory.GetOptionsControl(Program.AccountManager.GetAccountById(account.ConfigurationUID), false);
                        // If the factory returns null, nothing is cached or shown, and the
                        // previous control is still hidden below.
                        if(c != null)
                        {
                            suspender.Add(c);
                            // Sizing to the panel before docking starts the control's first layout
                            // at its final size.
                            c.Size = panel_Details.ClientSize;
                            accountToControl.Add(account, c);
                            controlWasAdded = true;
                        }
                    }
                    if(c != null)
                    {
                        // The theme is applied on every display, so a cached control picks up a
                        // theme changed since it was last shown.
                        IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
                        setThemeForControl(c, theme);
                        setThemeForChildControl(c, theme);
                        // Only new controls are scaled; reused ones were scaled when first
                        // created.
                        if(controlWasAdded)
                            CommonUIUtils.ScaleNewlyCreatedControl(c);
                        panel_Details.Controls.Add(c);
                        c.Visible = true;
                        c.Dock = DockStyle.Fill;

                        // Only a mail options control whose first child is a tab switcher gets the
                        // extra handling below.
                        if (c is MailClient.Accounts.Mail.MailOptionsControl mailOptions && c.Controls.Count > 0 && c.Controls[0] is Common.UI.Controls.ControlPanelSwitcher.ControlPanelTabSwitcher tabSwitcher)
                        {
                            var applyTheme = new EventHandler<Common.UI.Controls.ControlPanelSwitcher.PanelActivatingEventArgs>(delegate (object sender2, Common.UI.Controls.ControlPanelSwitcher.PanelActivatingEventArgs e2)
                            {
                                if (e2.Panel != null)
                                {
                                    setThemeForControl(e2.Panel, theme);
                                    setThemeForChildControl(e2.Panel, theme);
                                }
                            });

                            // Tab panels created later also receive the active theme just before
                            // they are activated.
                            tabSwitcher.BeforePanelActivated += applyTheme;

                            // Opens the specific sub-account chosen in ShowAccountProperties; it
                            // is cleared so later selections do not jump back to it.
                            if (preselectedAccount != null)
                            {
                                mailOptions.ActivateOptionControl(preselectedAccount);
                                preselectedAccount = null;
                            }

                            // Lets the grid repaint the name row while the user edits the account
                            // name, before anything is applied.
                            mailOptions.AccountNameChanged += MailOptionsControl_AccountNameChanged;
                        }
                    }
                }
                // The previous control is only hidden, not removed or disposed, so its state
                // survives until the form closes.
                if ((currentAccount != null) && accountToControl.TryGetValue(currentAccount, out OptionsControl oc))
                {
                    oc.Visible = false;
                }

                // Resumes layout on panel_Details once the new control is in place and the old one
                // is hidden.
                panel_Details.ResumeLayout();
                // Updated last so a later focus event for the same account returns early at the
                // top.
                currentAccount = account;

                updateButtonsEnabledState();
            }
            finally { suspender.Dispose(); }
        }

        /// <summary>
        /// Repaints only the edited account's row; dataGridAccounts_CellNeedText then shows the
        /// unsaved name from the options control.
        /// </summary>
        private void MailOptionsControl_AccountNameChanged(object sender, EventArgs e)
        {
            IAccountConfiguration account = (sender as MailClient.Accounts.Mail.MailOptionsControl)?.Account?.Configuration;
            if (account != null)
            {
                int accountIndex = accountList.IndexOf(account);
                if (accountIndex >= 0)
                    dataGridAccounts.Invalidate(dataGridAccounts.GetRowBoundaries(accountIndex));
            }
        }
        #endregion

        #region Commands
        private void buttonNewAccount_Click(object sender, EventArgs e)
        {
            // The wizard gets no owner form on macOS and this form as owner elsewhere.
            wizardInitial.NewAccount(OperatingSystem.IsMacOS() ? null : this);
            // account itself will be added via accountConfigurations.CollectionChanged
            updateButtonsEnabledState();
        }

        /// <summary>
        /// Removal runs in stages: confirm, then optionally approve deleting unsent outbox mail,
        /// cancel a running backup, reassign the default account, log out sub-accounts, and finally
        /// remove the configuration and its outbox items; a refusal at any prompt stops before
        /// removal.
        /// </summary>
        private void deleteAccount(IAccountConfiguration account)
        {
            List<Storage.Application.Mail.MailItem> outgoingMails;
            string message = string.Format(Resources.UI.Forms.AreYouSureYouWantToRemoveAccount, account.AccountName);
            // Binding configurations containing a POP3 sub-account get their own confirmation
            // text.
            if (account is IBindingAccountConfiguration bindingAccountConfiguration && bindingAccountConfiguration.AccountConfigurations.OfType<Pop3AccountConfiguration>().Any())
            {
                message = string.Format(Resources.UI.Forms.AreYouSureYouWantToRemoveAccountPOP3, account.AccountName);
            }

            // The warning is only added to the text; the backup itself is cancelled after the user
            // confirms.
            if (Program.Scheduler.IsTaskTypeRunning<BackupTask>())
            {
                message += Environment.NewLine + Environment.NewLine + Resources.UI.Forms.WarningDatabaseBackupWillBeCancelled;
            }

            if (MessageBox.Show(this, message, Resources.UI.Forms.RemoveAccount, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                #region Deleting an account will also delete unsent messages in the outbox for said account
                outgoingMails = new List<Storage.Application.Mail.MailItem>();

                // Outbox items are grouped by account and matched by the root configuration's UID,
                // so mail queued under any sub-account of the removed account is counted too.
                foreach (IGrouping<IAccount, Storage.Application.Mail.MailItem> g in Program.AccountManager.GlobalFolders[SpecialFolderType.Outbox].CreateMailView(Storage.Views.DiscardingUIDispatcher.Instance, default, NoServerSearch).GroupBy(mi => mi.Account))
                {
                    // Groups whose key is null are never matched.
                    if (g.Key?.GetRootAccount().Configuration.ConfigurationUID == account.ConfigurationUID)
                    {
                        outgoingMails.AddRange(g);
                    }
                }

                // Declining this second prompt aborts the whole removal, although the user already
                // confirmed the first.
                if (outgoingMails.Count > 0)
                {
                    if (MessageBox.Show(string.Format(UI_base.DeletingAccountWillAlsoDeleteNUnsentMessages, outgoingMails.Count), Resources.UI.Forms.RemoveAccount, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    {
                        return;
                    }
                }
                #endregion

                // Cancelling is requested first, then FormLongOperation shows progress while
                // waiting until the scheduler reports the backup task cancelled.
                if (Program.Scheduler.IsTaskTypeRunning<BackupTask>())
                {
                    Program.Scheduler.BeginCancellingType<BackupTask>();

                    // Show form informing user what's going on
                    FormLongOperation.InitOperation(Resources.UI.Forms.CancellingDatabaseBackup, delegate ()
                    {
                        // Wait until the backup process is canceled
                        Program.Scheduler.WaitUntilCancelled<BackupTask>();
                    });
                }

                // Unset the account as default account if account is actually the default account
                if (Program.AccountManager.DefaultLocalAccount.Configuration == account)
                {
                    // Looks for a replacement default: an enabled mail configuration other than
                    // the one being removed, stopping at the first whose account
                    // AccountUtils.CanBeSetDefault accepts.
                    MailClient.Accounts.Mail.MailAccount newDefaultAccount = null;
                    foreach (IAccountConfiguration c in accountList)
                    {
                        if (c != account && c is MailClient.Accounts.Mail.MailAccountConfiguration && c.Enabled)
                        {
                            newDefaultAccount = (MailClient.Accounts.Mail.MailAccount)Program.AccountManager.GetAccountById(c.ConfigurationUID);
                            if (AccountUtils.CanBeSetDefault(newDefaultAccount))
                                break;
                        }
                    }

                    // When no candidate was found the variable is still null, and
                    // FallbackMailAccount becomes the default.
                    Program.AccountManager.DefaultLocalAccount = newDefaultAccount ?? Program.AccountManager.FallbackMailAccount;
                }

                // The live account is fetched before the configuration is removed, because it is
                // needed for logout and for hiding its status errors afterwards.
                var account2remove = Program.AccountManager.GetAccountById(account.ConfigurationUID);
                if (account2remove is IBindingAccount bindingAccount2remove)
                    foreach (var logoutredAccount2remove in bindingAccount2remove.Accounts.OfType<ILogoutRequiredAccount>())
                    {
                        bool logoutFailed = false;
                        Program.LongOperationService.InitOperation(MailClient.Resources.UI.Forms.formAccountLoggingOut, delegate ()
                        {
                            // Each logout is given ten seconds through the token source and waited
                            // on synchronously inside the long operation; any exception, including
                            // cancellation, only sets logoutFailed.
                            using (var cts = new System.Threading.CancellationTokenSource(10000))
                                try
                                {
                                    logoutredAccount2remove.Logout(cts.Token).ConfigureAwait(false).GetAwaiter().GetResult();
                                }
                                catch
                                {
                                    logoutFailed = true;
                                }
                        });

                        // After a failed logout the user decides whether to continue; answering
                        // anything but Yes abandons the removal, although a backup may already
                        // have been cancelled.
                        if (logoutFailed)
                            if (MessageBox.Show(this, MailClient.Resources.UI.Forms.formAccountLogoutFailed, MailClient.Resources.UI.Forms.formAccountLoggingOut, MessageBoxButtons.YesNo, MessageBoxIcon.Error) != DialogResult.Yes)
                            {
                                dataGridAccounts.Invalidate();
                                updateButtonsEnabledState();
                                return;
                            }
                    }

                // The configuration is removed from the application collection first, then the
                // collected outbox items are deleted folder by folder.
                Program.LongOperationService.InitOperation(Resources.UI.Forms.RemovingAccount, delegate ()
                {
                    Program.AccountManager.AccountConfigurations.Remove(account);
                    // Ghost folders are skipped, and within each folder only non-ghost items still
                    // in that folder are removed.
                    foreach (IGrouping<Storage.Application.Folder, Storage.Application.Mail.MailItem> g in outgoingMails.GroupBy(mi => mi.Folder).Where(s => !s.Key.IsGhost))
                    {
                        g.Key.MailItems.RemoveRange(g.Where(mi => !mi.IsGhost && mi.Folder == g.Key));
                    }
                });

                // Clears any status errors still shown for the removed account.
                if (account2remove != null)
                    GUIStatus.Instance.HideErrors(account2remove, null);
                // The form updates its own list at once and does not wait for
                // Accounts_CollectionChanged, whose Contains check then finds nothing left to
                // remove.
                RemoveAccountFromList(account);
                // The options control is closed with Cancel so its unsaved edits are discarded
                // before its cache entry is dropped.
                if (accountToControl.ContainsKey(account))
                    accountToControl[account].Close(DialogResult.Cancel);
                accountToControl.Remove(account);
                dataGridAccounts.Invalidate();
                updateButtonsEnabledState();
            }
        }

        /// <summary>
        /// Only mail account configurations can become the default; any other focused row gets an
        /// explanatory message.
        /// </summary>
        private void buttonSetAsDefault_Click(object sender, EventArgs e)
        {
            MailClient.Accounts.Mail.MailAccountConfiguration account = dataGridAccounts.FocusedItem as MailClient.Accounts.Mail.MailAccountConfiguration;
            if (account == null)
            {
                MessageBox.Show(this, Resources.UI.Forms.OnlyMailAccountsCanBe, Resources.UI.Forms.UnableToSetDefaultAccount);
                return;
            }

            // The control is the one created when this account was focused; Apply commits its
            // pending edits so CanBeSetDefault checks the values currently on screen.
            MailClient.Accounts.Mail.MailOptionsControl optionsControl = (MailClient.Accounts.Mail.MailOptionsControl)accountToControl[account];
            optionsControl.Apply();

            if (!optionsControl.CanBeSetDefault())
            {
                MessageBox.Show(this, Resources.UI.Forms.DefaultMailAccountIsRequired, Resources.UI.Forms.UnableToSetDefaultAccount);
                return;
            }

            // The star badge and bold name come from comparing each row with DefaultLocalAccount,
            // so a repaint is enough to move them.
            Program.AccountManager.DefaultLocalAccount = (MailClient.Accounts.Mail.MailAccount)Program.AccountManager.GetAccountById(account.ConfigurationUID);

            // Redraw - star drawing will change
            dataGridAccounts.Invalidate();
        }

        private void stripButton_Remove_Click(object sender, EventArgs e)
        {
            // The selection is copied first because deleteAccount changes the list and the grid's
            // selection while the loop runs.
            foreach (object account in dataGridAccounts.SelectedItems.OfType<object>().ToList())
            {
                if (account is IAccountConfiguration config)
                    deleteAccount(config);
            }
        }

        #region FormClosing
        private void formAccounts_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the application exits, Windows shuts down or Task Manager ends the process,
            // every control is closed with Cancel without prompts or validation, and credential
            // caches are not cleared.
            if(CloseReason == CloseReason.ApplicationExitCall || CloseReason == CloseReason.WindowsShutDown || CloseReason == CloseReason.TaskManagerClosing)
            {
                foreach(OptionsControl c in accountToControl.Values)
                    c.Close(DialogResult.Cancel);
                return;
            }
            else if(DialogResult != DialogResult.OK)
            {
                foreach(OptionsControl c in accountToControl.Values)
                {
                    // Only the first modified control triggers the prompt, and the answer applies
                    // to all of them.
                    if(c.Modified)
                    {
                        DialogResult dr = MessageBox.Show(this, Resources.UI.Forms.SomeItemsHasBeenChanged, Resources.UI.Forms.SaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Yes turns the close into an OK close so the validation and apply path
                        // below runs; No keeps DialogResult as it is, so the controls are closed
                        // with that result.
                        if(dr == DialogResult.Yes)
                        {
                            DialogResult = DialogResult.OK;
                            break;
                        }
                        else if(dr != DialogResult.Cancel)
                            break;
                        else
                        {
                            // Cancel keeps the form open; resetting DialogResult stops the form
                            // from treating this as a finished close.
                            e.Cancel = true;
                            DialogResult = DialogResult.None;
                            return;
                        }
                    }
                }
            }

            // Every control, not just modified ones, must pass validation before anything is
            // closed with OK; the first failure keeps the form open.
            if(DialogResult == DialogResult.OK)
            {
                // validate input in all controls
                foreach(OptionsControl c in accountToControl.Values)
                {
                    if(!c.ValidateInput())
                    {
                        e.Cancel = true;
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
            }

            // clear secret caches for all accounts
            foreach(string id in accountToControl.SelectMany(c => GetAllConfigurationsIDs(c.Key)))
            {
                // Clears the credential cache for each cached configuration and, through
                // GetAllConfigurationsIDs, for every nested sub-configuration.
                Credentials.ClearCacheForConfiguration(id);
            }

            // Each control receives the final DialogResult and decides by it whether its edits are
            // applied or discarded.
            foreach (OptionsControl c in accountToControl.Values)
                c.Close(DialogResult);
        }

        /// <summary>
        /// Collects IDs depth first, sub-configurations before the configuration's own; a binding
        /// configuration with two plain sub-accounts yields [sub1, sub2, binding].
        /// </summary>
        private List<string> GetAllConfigurationsIDs(IAccountConfiguration configuration)
        {
            List<string> list = new List<string>();

            if (configuration is IBindingAccountConfiguration bindingConfiguration)
            {
                list.AddRange(bindingConfiguration.AccountConfigurations.SelectMany(c => GetAllConfigurationsIDs(c)));
            }

            list.Add(configuration.ConfigurationUID);
            return list;
        }

        #endregion

        /// <summary>
        /// Swaps priorities with the row above, then moves that row below the focused one: for
        /// [A(1), B(2), C(3)] with C focused, B gets 3 and C gets 2, giving [A, C, B].
        /// </summary>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            int selectedIndex = dataGridAccounts.FocusedIndex;
            if (selectedIndex > 0)
            {
                // Both Priority writes raise PropertyChanged; this flag stops the handler from
                // sorting the list between them.
                changingPriority = true;
                IAccountConfiguration account = accountList[selectedIndex - 1];
                int priority = account.Priority;
                // Both accounts are inside an update bracket while their priorities change; the
                // brackets end in reverse order.
                accountList[selectedIndex - 1].BeginPriorityUpdate();
                accountList[selectedIndex].BeginPriorityUpdate();
                // Uses saveAccountPriority so sub-configurations of a binding configuration get
                // the same new priority.
                saveAccountPriority(accountList[selectedIndex - 1], accountList[selectedIndex].Priority);
                saveAccountPriority(accountList[selectedIndex], priority);
                accountList[selectedIndex].EndPriorityUpdate();
                accountList[selectedIndex - 1].EndPriorityUpdate();
                // Moves the other row rather than the focused one, so FocusedIndex stays on the
                // moved account's new position.
                accountList.RemoveAt(selectedIndex - 1);
                accountList.Insert(selectedIndex, account);
                changingPriority = false;
            }
            updateButtonsEnabledState();
        }

        /// <summary>
        /// Mirror of buttonMoveUp_Click: for [A(1), B(2), C(3)] with A focused, B gets 1 and A gets
        /// 2, giving [B, A, C].
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            int selectedIndex = dataGridAccounts.FocusedIndex;
            // Checks both ends, so the bottom row and an empty focus (index -1) do nothing besides
            // refreshing the buttons.
            if (selectedIndex >= 0 && selectedIndex + 1 < accountList.Count)
            {
                changingPriority = true;
                IAccountConfiguration account = accountList[selectedIndex + 1];
                int priority = account.Priority;
                accountList[selectedIndex + 1].BeginPriorityUpdate();
                accountList[selectedIndex].BeginPriorityUpdate();
                saveAccountPriority(accountList[selectedIndex + 1], accountList[selectedIndex].Priority);
                saveAccountPriority(accountList[selectedIndex], priority);
                accountList[selectedIndex].EndPriorityUpdate();
                accountList[selectedIndex + 1].EndPriorityUpdate();
                // Removing the row below and inserting it at the focused index pushes the focused
                // account down by one.
                accountList.RemoveAt(selectedIndex + 1);
                accountList.Insert(selectedIndex, account);
                changingPriority = false;
            }
            updateButtonsEnabledState();
        }

        /// <summary>
        /// Writes the priority to every nested sub-configuration first and to the configuration
        /// itself last.
        /// </summary>
        private void saveAccountPriority(IAccountConfiguration account, int priority)
        {
            if (account is IBindingAccountConfiguration bindingAccountConfiguration)
            {
                foreach (IAccountConfiguration subAccountConfiguration in bindingAccountConfiguration.AccountConfigurations)
                    saveAccountPriority(subAccountConfiguration, priority);
            }
            account.Priority = priority;
        }

        /// <summary>
        /// Asynchronous only because of the biometric check; each Cancel answer or a failed
        /// verification returns before a file is written.
        /// </summary>
        private async void stripButton_SaveAs_Click(object sender, EventArgs e)
        {
            // Only selected rows that are account configurations are exported; nothing happens for
            // an empty selection.
            var accountsToExport = dataGridAccounts.SelectedItems.OfType<object>().OfType<IAccountConfiguration>().ToList();
            if (accountsToExport.Count == 0)
                return;

            // At most one save prompt is shown: the first modified control among the exported
            // accounts triggers it, and Yes validates and applies all cached controls, not just
            // the exported ones.
            foreach (var account in accountsToExport)
            {
                if (accountToControl.TryGetValue(account, out OptionsControl c))
                {
                    if (c.Modified)
                    {
                        DialogResult dr = MessageBox.Show(this, Resources.UI.Forms.SomeItemsHasBeenChanged, Resources.UI.Forms.SaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dr == DialogResult.Cancel)
                            return;

                        if (dr == DialogResult.Yes)
                        {
                            foreach (OptionsControl control in accountToControl.Values)
                            {
                                if (!control.ValidateInput())
                                    return;
                            }
                            foreach (OptionsControl control in accountToControl.Values)
                                control.Apply();
                        }
                        break;
                    }
                }
            }

            // Three outcomes: No exports without passwords; Yes and then No exports passwords with
            // no export password; Yes and Yes asks for a password of at least 8 characters.
            bool includePasswords = false;
            string password = null;
            DialogResult dr2 = MessageBox.Show(this, Resources.Exporters.Settings.ExportPasswordDescription, Resources.Exporters.Settings.ExportPasswordTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (dr2)
            {
                case DialogResult.Yes:
                    includePasswords = true;
                    var dr3 = MessageBox.Show(this, Resources.Exporters.Settings.ExportingWantToEncrypt, Resources.Exporters.Settings.ExportingWantToEncryptTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    switch (dr3)
                    {
                        case DialogResult.Yes:

                            // Closing the password prompt without OK cancels the export, so
                            // passwords are never written when the user backed out.
                            using (FormPromptNewPassword frm = new FormPromptNewPassword() { MinLength = 8 })
                            {
                                if (frm.ShowDialog(this) == DialogResult.OK)
                                {
                                    password = frm.Password;
                                }
                                else
                                {
                                    //User cancelled password prompt, do not export at all
                                    return;
                                }
                            }

                            break;
                        case DialogResult.Cancel:
                            return;
                    }
                    break;
                case DialogResult.Cancel:
                    return;
            }

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.InitialDirectory = (Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) ?? string.Empty);
                // One account gives a file named after the account, e.g. "Work.xml"; several give
                // "accounts.xml".
                sfd.FileName = accountsToExport.Count > 1 ? "accounts.xml" : accountsToExport.First().AccountName + ".xml";
                sfd.Filter = string.Format("{0} (*.xml)|*.xml", Resources.Exporters.Settings.XmlFile);
                sfd.RestoreDirectory = true;
                sfd.DefaultExt = ".xml";

                // Verification is required only when passwords are included, and before the save
                // dialog is shown, so a failure ends the export without writing a file.
                if (includePasswords && await Program.BiometricProtection.VerifyUserAsync(this, Resources.UI.Security.SensitiveDataIsBeingExportedFromApp) == UserVerificationResult.Failure)
                    return;

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    // OAuth refresh tokens follow the same choice as passwords; the password from
                    // the prompt is passed to the exporter while Encryption is set to None.
                    Exporters.Settings.SettingsExport exporter = new Exporters.Settings.SettingsExport()
                    {
                        FileName = sfd.FileName,
                        ExportAccounts = true,
                        ExplicitAccounts = accountsToExport,
                        IncludeAccountPassword = includePasswords,
                        IncludeOAuthRefreshToken = includePasswords,
                        Password = password,
                        Encryption = Settings.Encryption.None
                    };

                    try
                    {
                        // A failure to create or write the file is reported in a message box that
                        // includes the path and the exception text; it is not rethrown.
                        using (XmlWriter xmlWriter = XmlWriter.Create(exporter.FileName, Exporters.Settings.SettingsExport.DefaultXmlWriterSettings))
                        {
                            exporter.Export(xmlWriter);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Combines the chosen file name with the exception message into the
                        // localized error text.
                        string msg = string.Format(Resources.Exporters.Settings.ErrorWhenSavingAccount, sfd.FileName, ex.Message);

                        MessageBox.Show(this, msg, Resources.Exporters.Settings.ErrorWhenSavingAccountTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Same save prompt as stripButton_SaveAs_Click, but only mail account configurations can
        /// be exported; other selected rows are ignored.
        /// </summary>
        private void stripButton_QRExport_Click(object sender, EventArgs e)
        {
            var accountsToExport = dataGridAccounts.SelectedItems.OfType<object>().OfType<MailClient.Accounts.Mail.MailAccountConfiguration>().ToList();
            if (accountsToExport.Count == 0)
                return;

            foreach (MailClient.Accounts.Mail.MailAccountConfiguration account in accountsToExport)
            {
                if (accountToControl.TryGetValue(account, out OptionsControl c))
                {
                    if (c.Modified)
                    {
                        DialogResult dr = MessageBox.Show(this, Resources.UI.Forms.SomeItemsHasBeenChanged, Resources.UI.Forms.SaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dr == DialogResult.Cancel)
                            return;

                        if (dr == DialogResult.Yes)
                        {
                            foreach (OptionsControl control in accountToControl.Values)
                            {
                                if (!control.ValidateInput())
                                    return;
                            }
                            foreach (OptionsControl control in accountToControl.Values)
                                control.Apply();
                        }
                        break;
                    }
                }
            }

            // The QR form is shown modally and disposed when it closes.
            using (FormAccountQRExport f = new FormAccountQRExport(accountsToExport))
                f.ShowDialog(this);
        }

        /// <summary>
        /// QR variant of the export dialog: offers checkboxes for passwords, certificates, avatars,
        /// signatures and templates, and turns the choices into an encrypted SettingsExport in
        /// GetExporter.
        /// </summary>
        private class FormAccountQRExport : FormQRExport
        {
            readonly List<MailClient.Accounts.Mail.MailAccountConfiguration> mailAccountConfigurations;
            readonly ControlCheckBox checkIncludePasswords, checkIncludeCertificates, checkIncludeAccountAvatars, checkIncludeSignatures, checkIncludeTemplates;

            /// <summary>
            /// Builds the checkboxes with their defaults; the public constructor chains here and
            /// then adjusts them to what the accounts actually contain.
            /// </summary>
            FormAccountQRExport()
            {
                checkIncludePasswords = new ControlCheckBox() { Checked = true, Text = MailClient.Resources.UI.QRCodeExport.Account_IncludePasswordsOption };
                checkIncludeCertificates = new ControlCheckBox() { Text = MailClient.Resources.UI.QRCodeExport.Account_IncludeCertificatesOption };
                checkIncludeAccountAvatars = new ControlCheckBox() { Checked = true, Text = MailClient.Resources.UI.QRCodeExport.Account_IncludeAvatarOption };
                checkIncludeSignatures = new ControlCheckBox() { Checked = true, Text = MailClient.Resources.UI.QRCodeExport.Account_IncludeSignaturesOption };
                checkIncludeTemplates = new ControlCheckBox() { Checked = true, Text = MailClient.Resources.UI.QRCodeExport.Account_IncludeTemplatesOption };
                labelCaption.Text = MailClient.Resources.UI.QRCodeExport.Account_Title;
                labelDescription.Text = MailClient.Resources.UI.QRCodeExport.Account_Description;
                panelOptions.Controls.Add(checkIncludePasswords);
                panelOptions.Controls.Add(checkIncludeAccountAvatars);
                panelOptions.Controls.Add(checkIncludeSignatures);
                panelOptions.Controls.Add(checkIncludeTemplates);
                panelOptions.Controls.Add(checkIncludeCertificates);
            }

            /// <summary>
            /// Scans the accounts so options with nothing to export are disabled and unchecked.
            /// </summary>
            public FormAccountQRExport(List<MailClient.Accounts.Mail.MailAccountConfiguration> mailAccountConfigurations) : this()
            {
                bool hasAvatars = false, hasPasswords = false;
                // Walks a configuration and its sub-configurations recursively; an avatar counts
                // only when it is a non-empty byte array, and a password only when the credentials
                // are set to save the secret.
                void getInfo(IAccountConfiguration config)
                {
                    if (config is MailClient.IAccountConfigurationWithAvatar ia && ia.Avatar is byte[] b && b.Length > 0)
                        hasAvatars = true;
                    if (config.Credentials.SaveSecret)
                        hasPasswords = true;
                    if (config is IBindingAccountConfiguration bai)
                        foreach (IAccountConfiguration c in bai.AccountConfigurations)
                            getInfo(c);
                }

                bool hasSignatures = false, hasTemplates = false, hasCertificates = false;
                this.mailAccountConfigurations = mailAccountConfigurations;
                // Several accounts get plural caption and window titles with the count; one
                // account gets a title with its name; an empty list keeps the defaults.
                if (this.mailAccountConfigurations.Count > 1)
                {
                    labelCaption.Text = string.Format(MailClient.Resources.UI.QRCodeExport.Accounts_Title, this.mailAccountConfigurations.Count);
                    checkIncludeAccountAvatars.Text = MailClient.Resources.UI.QRCodeExport.Account_IncludeAvatarsOption;
                    Text = string.Format(Resources.UI.Forms.AccountQRExportTitleCount, this.mailAccountConfigurations.Count);
                }
                else if (this.mailAccountConfigurations.Count == 1)
                {
                    Text = string.Format(Resources.UI.Forms.AccountQRExportTitle, this.mailAccountConfigurations.First().AccountName);
                }

                // One timestamp is used for every certificate lookup so all accounts are checked
                // against the same moment.
                DateTime now = DateTime.UtcNow;
                foreach (MailClient.Accounts.Mail.MailAccountConfiguration config in mailAccountConfigurations)
                {
                    getInfo(config);
                    hasSignatures |= config.SignaturePresets.Count > 0;
                    hasTemplates |= config.TemplatePresets.Count > 0;
                    // An account has a certificate if its main address or any alias finds a
                    // currently valid private certificate.
                    hasCertificates |= config.Aliases.Prepend(config.EmailAddress).Any(a => Program.SecurityManager.TryFindCertificateByEmail(a, CertificateValidationOptions.ValidNow, CertificateFindType.Private, CertificateUseIntent.Any, now) != null);
                }

                // Each of these options is both enabled and checked exactly when matching data
                // exists.
                checkIncludeAccountAvatars.Enabled = checkIncludeAccountAvatars.Checked = hasAvatars;
                checkIncludePasswords.Enabled = checkIncludePasswords.Checked = hasPasswords;
                checkIncludeSignatures.Enabled = checkIncludeSignatures.Checked = hasSignatures;
                checkIncludeTemplates.Enabled = checkIncludeTemplates.Checked = hasTemplates;
                // Certificates only get their Enabled state; the box stays unchecked from
                // construction, so certificates are exported only on request.
                checkIncludeCertificates.Enabled = hasCertificates;
            }

            /// <summary>
            /// Builds the exporter from the checkbox states; e.g. signatures checked and templates
            /// unchecked gives ExportSignaturesAndTemplates Some with IncludeTemplates false, and
            /// both unchecked gives None.
            /// </summary>
            protected override MailClient.Exporters.Settings.SettingsExport GetExporter()
            {
                return new MailClient.Exporters.Settings.SettingsExport()
                {
                    Encryption = Settings.Encryption.AES256_Cbc_IV128_Hmac_Sha256,
                    IncludeAccountPassword = checkIncludePasswords.Checked,
                    IncludeOAuthRefreshToken = checkIncludePasswords.Checked,
                    IncludeAvatars = checkIncludeAccountAvatars.Checked,
                    ExplicitAccounts = mailAccountConfigurations.OfType<IAccountConfiguration>().ToList(),
                    ExportAccounts = true,
                    ExportSignaturesAndTemplates = checkIncludeSignatures.Checked || checkIncludeTemplates.Checked ? Settings.ExportSet.Some : Settings.ExportSet.None,
                    IncludeSignatures = checkIncludeSignatures.Checked,
                    IncludeTemplates = checkIncludeTemplates.Checked,
                    ExportCertificates = checkIncludeCertificates.Checked ? Settings.ExportSet.Some : Settings.ExportSet.None,
                    ExportPrivateKeys = true
                };
            }
        }

        /// <summary>
        /// Recomputed after each list or selection change in this form; reorder and set-default
        /// work on one account, so they turn off when several rows are selected.
        /// </summary>
        private void updateButtonsEnabledState()
        {
            bool multiSelected = dataGridAccounts.SelectedRows.Count > 1;
            bool mailAccountSelected = dataGridAccounts.SelectedItems.Any(i => i is MailClient.Accounts.Mail.MailAccountConfiguration);

            stripButton_SetAsDefault.Enabled = !multiSelected;

            stripButton_MoveUp.Enabled = !multiSelected && dataGridAccounts.FocusedIndex > 0;
            // With three accounts, FocusedIndex 2 gives 2 < 2 false, so Move down is disabled on
            // the last row; with nothing focused (-1) both move buttons are off.
            stripButton_MoveDown.Enabled = !multiSelected && dataGridAccounts.FocusedIndex < accountList.Count - 1 && dataGridAccounts.FocusedIndex >= 0;
            // Remove depends only on the focused row, even though stripButton_Remove_Click deletes
            // every selected row.
            stripButton_Remove.Enabled = dataGridAccounts.FocusedItem != null;
            stripButton_QRExport.Enabled = mailAccountSelected;
        }
        #endregion

        #region List
        /// <summary>
        /// Color the account name with gray if account is disabled
        /// </summary>
        private void dataGridAccounts_CellNeedForegroundColor(object sender, DataGridCellNeedColorEventArgs e)
        {
            // The name column is gray for disabled accounts; the type column uses the active
            // theme's secondary-line colour.
            if (e.Column == accountNameColumn)
            {
                IAccountConfiguration account = (IAccountConfiguration)e.BoundObject.EnsureNotNull();
                e.Color = account.Enabled ? dataGridAccounts.ForeColor : gray;
            }
            else if (e.Column == accountTypeColumn)
            {
                e.Color = ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineSecondLineColor;
            }
        }

        /// <summary>
        /// Display account name with type
        /// </summary>
        private void dataGridAccounts_CellNeedText(object sender, DataGridCellNeedValueEventArgs e)
        {
            // Shows the unsaved name from a mail options control while it is being edited,
            // otherwise the stored name.
            IAccountConfiguration account = (IAccountConfiguration)e.BoundObject;
            if (e.Column == accountNameColumn)
            {
                if (accountToControl.TryGetValue(account, out OptionsControl c) && c is MailClient.Accounts.Mail.MailOptionsControl natOptionsControl && natOptionsControl.AccountNameIsChanged)
                    e.Value = natOptionsControl.GetAccountName();
                else
                    e.Value = account.AccountName;
            }
            else if (e.Column == accountTypeColumn)
            {
                // For the account type value 65536, two specific configuration classes get their
                // own names, and any other class falls back to the generic text for the type.
                if ((int)account.AccountType == 65536)
                {
                    if (account is SlackAccountConfiguration)
                        e.Value = Resources.Accounts_base.SlackAccountName;
                    else if (account is TeamsAccountConfiguration)
                        e.Value = Resources.Accounts_base.TeamsAccountName;
                    else
                        e.Value = DesktopAccountUtils.AccountTypeToString(account.AccountType);
                }
                else
                    e.Value = DesktopAccountUtils.AccountTypeToString(account.AccountType);
            }
        }

        /// <summary>
        /// Handle the icon column content.
        /// </summary>
        private void dataGridAccounts_CellNeedImage(object sender, DataGridCellNeedValueEventArgs e)
        {
            // A non-default account with an unchanged avatar gets the cached image directly; the
            // default account and changed avatars are drawn into a new bitmap.
            if (e.Column?.Name == "icon")
            {
                var account = (IAccountConfiguration)e.BoundObject;
                // The icon is scaled to the form's DPI, e.g. 32 x 32 becomes 48 x 48 if ScaleUtils
                // applies 150%.
                Size iconSize = ScaleUtils.Scale(this, new Size(ICON_SIZE, ICON_SIZE));
                bool isDefault = account == Program.AccountManager.DefaultLocalAccount.Configuration;
                Image avatar;
                // An avatar changed but not yet saved in the options control takes priority over
                // the cached one.
                if (accountToControl.TryGetValue(account, out OptionsControl c) && c.AvatarIsChanged)
                    avatar = c.GetAccountAvatar();
                else
                {
                    avatar = AccountAvatarCache.GetAccountImage(account as IAccountConfigurationWithAvatar, iconSize);
                    if (!isDefault)
                    {
                        e.Value = avatar;
                        return;
                    }
                }
                // The avatar is resized, drawn through AvatarPaintUtils, and for the default
                // account a badge is added on top.
                Image i = new Bitmap(iconSize.Width, iconSize.Height);
                using (Bitmap bmp = (Bitmap)CommonPaintUtils.ResizeImage(avatar, iconSize))
                using (Graphics graphics = Graphics.FromImage(i))
                {
                    AvatarPaintUtils.DrawAvatar(graphics, bmp, new Rectangle(Point.Empty, iconSize));
                    if (isDefault)
                    {
                        Size badgeSize = ScaleUtils.Scale(this, new Size(16, 16));
                        Image badgeImage = MultiResImageResources.Badge.GetSuitableImageForSize(badgeSize, false);
                        // The badge's top-left corner is the icon size minus the badge size, so it
                        // sits in the bottom-right corner: a 32 icon and 16 badge give (16, 16).
                        graphics.DrawImage(badgeImage, new Point(iconSize) - badgeSize);
                    }
                }
                e.Value = i;
            }
        }

        private void dataGridAccounts_CellNeedToolTip(object sender, DataGridNeedToolTipEventArgs e)
        {
            // Sets text only for a column named "delete" and leaves every other tooltip unchanged.
            if (e.Column.Name == "delete")
            {
                e.Action = CustomToolTipAction.SetText;
                e.Text = Resources.UI.Controls_base.Remove;
            }
            else
                e.Action = CustomToolTipAction.LeaveUnchanged;
        }
        #region Graphics

        private void panelPadding_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel line on the panel's left edge, in the gap kept by
            // PanelPadding_PaddingChanged, using the active theme's light line colour.
            using (Pen p = new Pen(Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(this).LightLine))
                e.Graphics.DrawLine(p, 0, 0, 0, panelPadding.Height);
        }

        private void stripButton_ActionButton_Click(object sender, EventArgs e)
        {
            // Closing with OK makes formAccounts_FormClosing validate every control and close each
            // one with OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void dataGridAccounts_BackColorChanged(object sender, EventArgs e)
        {
            // Keeps the grid's container the same colour as the grid when the theme changes it.
            tableLayoutPanelEx1.BackColor = dataGridAccounts.BackColor;
        }

        private Font boldFont;

        private Font accountFont;

        private DataGridColumn iconColumn, accountNameColumn, accountTypeColumn;

        private void dataGridAccounts_CellNeedFont(object sender, DataGridCellNeedFontEventArgs e)
        {
            if (e.Column == accountNameColumn)
            {
                // The default account's name is drawn with the semibold font from setFonts, all
                // others with the regular enlarged font.
                Font font = e.BoundObject.EnsureNotNull() == Program.AccountManager.DefaultLocalAccount.Configuration ? boldFont : accountFont;
                e.Font = font;
            }
        }
        #endregion
        #endregion

        #region Windows Form Designer generated code
        private AutomationViewPanel panel_Details;
        private ControlDataGrid dataGridAccounts;
        private ControlToolStripButton stripButton_NewAccount;
        private ControlToolStripButton stripButton_MoveDown;
        private ControlToolStripButton stripButton_MoveUp;
        private ControlToolStripButton stripButton_SetAsDefault;
        private ControlToolStripButton stripButton_SaveAs;
        private ControlToolStripButton stripButton_QRExport;
        private AutomationViewPanel panelPadding;
        private ControlToolStripButton stripButton_Remove;
        private TableLayoutPanelEx tableLayoutPanelEx1;
        private RealPosition realPosition;

        /// <summary>
        /// Builds the controls, wires every grid and toolbar event used above, places the grid in
        /// tableLayoutPanelEx1 and panel_Details inside panelPadding, and sets up realPosition to
        /// restore the window's position under the "formAccounts" settings path.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formAccounts));
            panel_Details = new AutomationViewPanel();
            dataGridAccounts = new ControlDataGrid();
            stripButton_NewAccount = new ControlToolStripButton();
            stripButton_SetAsDefault = new ControlToolStripButton();
            stripButton_MoveUp = new ControlToolStripButton();
            stripButton_MoveDown = new ControlToolStripButton();
            stripButton_SaveAs = new ControlToolStripButton();
            stripButton_QRExport = new ControlToolStripButton();
            panelPadding = new AutomationViewPanel();
            stripButton_Remove = new ControlToolStripButton();
            tableLayoutPanelEx1 = new TableLayoutPanelEx();
            realPosition = new RealPosition(components);
            toolStrip_Center.SuspendLayout();
            panel_Content.SuspendLayout();
            toolStrip_Left.SuspendLayout();
            panelPadding.SuspendLayout();
            tableLayoutPanelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)realPosition).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // stripButton_ActionButton
            // 
            resources.ApplyResources(stripButton_ActionButton, "stripButton_ActionButton");
            stripButton_ActionButton.Click += stripButton_ActionButton_Click;
            // 
            // toolStrip_Center
            // 
            toolStrip_Center.Controls.Add(stripButton_NewAccount);
            toolStrip_Center.Controls.Add(stripButton_SetAsDefault);
            toolStrip_Center.Controls.Add(stripButton_SaveAs);
            toolStrip_Center.Controls.Add(stripButton_QRExport);
            toolStrip_Center.Controls.Add(stripButton_Remove);
            toolStrip_Center.Controls.Add(stripButton_MoveUp);
            toolStrip_Center.Controls.Add(stripButton_MoveDown);
            toolStrip_Center.Items.Add(stripButton_NewAccount);
            toolStrip_Center.Items.Add(stripButton_SetAsDefault);
            toolStrip_Center.Items.Add(stripButton_SaveAs);
            toolStrip_Center.Items.Add(stripButton_QRExport);
            toolStrip_Center.Items.Add(stripButton_Remove);
            toolStrip_Center.Items.Add(stripButton_MoveUp);
            toolStrip_Center.Items.Add(stripButton_MoveDown);
            toolStrip_Center.ItemsWithoutTextPadding = new Padding(5);
            resources.ApplyResources(toolStrip_Center, "toolStrip_Center");
            // 
            // panel_Content
            // 
            panel_Content.Controls.Add(panelPadding);
            panel_Content.Controls.Add(tableLayoutPanelEx1);
            resources.ApplyResources(panel_Content, "panel_Content");
            // 
            // toolStrip_Left
            // 
            resources.ApplyResources(toolStrip_Left, "toolStrip_Left");
            // 
            // panel_Details
            // 
            resources.ApplyResources(panel_Details, "panel_Details");
            panel_Details.Name = "panel_Details";
            panel_Details.ShowInAutomationContentView = false;
            panel_Details.ShowInAutomationControlView = false;
            // 
            // dataGridAccounts
            // 
            dataGridAccounts.AllowRoundedCorners = false;
            dataGridAccounts.AutomaticallyResizeColumnsToFit = true;
            dataGridAccounts.ContentTooltipMode = ControlDataGrid.ToolTipMode.Truncated;
            resources.ApplyResources(dataGridAccounts, "dataGridAccounts");
            dataGridAccounts.MultiLine = true;
            dataGridAccounts.MultilineLineHeight = 21;
            dataGridAccounts.MultiSelect = true;
            dataGridAccounts.Name = "dataGridAccounts";
            dataGridAccounts.ShowColumnHeader = false;
            dataGridAccounts.UseRoundCorners = false;
            dataGridAccounts.FocusedIndexChanged += listAccounts_SelectedIndexChanged;
            dataGridAccounts.CellNeedText += dataGridAccounts_CellNeedText;
            dataGridAccounts.CellNeedImage += dataGridAccounts_CellNeedImage;
            dataGridAccounts.RefreshMultilineContentPosition += DataGridAccounts_RefreshMultilineContentPosition;
            dataGridAccounts.CellNeedForegroundColor += dataGridAccounts_CellNeedForegroundColor;
            dataGridAccounts.CellNeedToolTip += dataGridAccounts_CellNeedToolTip;
            dataGridAccounts.CellNeedFont += dataGridAccounts_CellNeedFont;
            dataGridAccounts.BackColorChanged += dataGridAccounts_BackColorChanged;
            // 
            // stripButton_NewAccount
            // 
            resources.ApplyResources(stripButton_NewAccount, "stripButton_NewAccount");
            stripButton_NewAccount.Name = "stripButton_NewAccount";
            stripButton_NewAccount.Click += buttonNewAccount_Click;
            // 
            // stripButton_SetAsDefault
            // 
            resources.ApplyResources(stripButton_SetAsDefault, "stripButton_SetAsDefault");
            stripButton_SetAsDefault.Name = "stripButton_SetAsDefault";
            stripButton_SetAsDefault.Click += buttonSetAsDefault_Click;
            // 
            // stripButton_MoveUp
            // 
            resources.ApplyResources(stripButton_MoveUp, "stripButton_MoveUp");
            stripButton_MoveUp.Name = "stripButton_MoveUp";
            stripButton_MoveUp.Style = ButtonDisplayStyle.Image;
            stripButton_MoveUp.Click += buttonMoveUp_Click;
            // 
            // stripButton_MoveDown
            // 
            resources.ApplyResources(stripButton_MoveDown, "stripButton_MoveDown");
            stripButton_MoveDown.Name = "stripButton_MoveDown";
            stripButton_MoveDown.Style = ButtonDisplayStyle.Image;
            stripButton_MoveDown.Click += buttonMoveDown_Click;
            // 
            // stripButton_SaveAs
            // 
            resources.ApplyResources(stripButton_SaveAs, "stripButton_SaveAs");
            stripButton_SaveAs.Name = "stripButton_SaveAs";
            stripButton_SaveAs.Click += stripButton_SaveAs_Click;
            // 
            // stripButton_QRExport
            // 
            resources.ApplyResources(stripButton_QRExport, "stripButton_QRExport");
            stripButton_QRExport.Name = "stripButton_QRExport";
            stripButton_QRExport.Click += stripButton_QRExport_Click;
            // 
            // panelPadding
            // 
            panelPadding.Controls.Add(panel_Details);
            resources.ApplyResources(panelPadding, "panelPadding");
            panelPadding.Name = "panelPadding";
            panelPadding.ShowInAutomationContentView = false;
            panelPadding.ShowInAutomationControlView = false;
            panelPadding.Paint += panelPadding_Paint;
            // 
            // stripButton_Remove
            // 
            resources.ApplyResources(stripButton_Remove, "stripButton_Remove");
            stripButton_Remove.Name = "stripButton_Remove";
            stripButton_Remove.Click += stripButton_Remove_Click;
            // 
            // tableLayoutPanelEx1
            // 
            resources.ApplyResources(tableLayoutPanelEx1, "tableLayoutPanelEx1");
            tableLayoutPanelEx1.Controls.Add(dataGridAccounts, 0, 1);
            tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
            // 
            // realPosition
            // 
            realPosition.Parent = this;
            realPosition.SettingsPath = "formAccounts";
            // 
            // formAccounts
            // 
            resources.ApplyResources(this, "$this");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "formAccounts";
            realPosition.SetRestoreLocation(this, true);
            ShowIcon = false;
            FormClosing += formAccounts_FormClosing;
            toolStrip_Center.ResumeLayout(false);
            toolStrip_Center.PerformLayout();
            panel_Content.ResumeLayout(false);
            toolStrip_Left.ResumeLayout(false);
            toolStrip_Left.PerformLayout();
            panelPadding.ResumeLayout(false);
            tableLayoutPanelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)realPosition).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
