/*
 * Shows a single-instance window that lists mail filtering rules. With no account selected it
 * lists the client-side rules held by the filter manager; otherwise it lists the rules of the
 * server account picked in the account drop-down. ShowRules either creates the window or retargets
 * the one already open. OnLoad subscribes to account and rule events, and these, along with
 * account switches, funnel into RefreshRules. RefreshRules loads local rules synchronously and
 * server rules asynchronously, then ReloadRules rebinds the grid and restores the focused rule.
 * Toolbar buttons, keys and drag-and-drop edit, delete, duplicate, copy, paste, reorder and toggle
 * rules; server calls disable the toolbar until their callbacks re-enable it, and a search box
 * narrows the loaded list through a lazily built text index.
 */
namespace MailClient.UI.Forms;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;
using MailClient.Accounts;
using MailClient.Accounts.Rules;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.TaskDialog;
using MailClient.Common.UI.Themes;
using MailClient.Filters;
using MailClient.Filters.UserRules;
using MailClient.Resources.Filters;
using MailClient.Storage;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.DataObjects;
using MailClient.Utils.Text;

public class formRuleManager : BorderlessBaseFormWithToolbar
{
    /// <summary>
    /// The one open instance. ShowRules reuses it instead of opening a second window, and
    /// OnFormClosed clears it so the next call builds a fresh form.
    /// </summary>
    private static formRuleManager? openedForm;
    /// <summary>
    /// Cancellation source of the most recent server operation. Each server call replaces it, and
    /// OnClosing cancels it so a pending load, delete, move or save stops when the window closes.
    /// </summary>
    private CancellationTokenSource? cancellationTokenSource;

    /// <summary>
    /// Check-box column bound to the rule's active state. SetDatagridColumns adds it only when
    /// rules can be disabled in the current target.
    /// </summary>
    private readonly DataGridColumn activeColumn;
    private readonly DataGridColumn nameColumn;
    private readonly DataGridColumn invocationColumn;
    private readonly DataGridColumn scopeColumn;
    /// <summary>
    /// Account requested through ShowRules or Refresh. Accounts_CollectionChanged falls back to it
    /// when the selected account disappears.
    /// </summary>
    private IServerRulesAccount? defaultAccount;
    /// <summary>
    /// When true and no account is given, Refresh keeps showing local rules instead of picking a
    /// server-rules account from the default local account.
    /// </summary>
    private bool showLocalDefault;
    /// <summary>
    /// Reset to false by RefreshRules; while it is true, UserRules_Event returns without scheduling
    /// a reload.
    /// </summary>
    private bool refreshNeeded;
    /// <summary>
    /// Rule to refocus after the next reload. Edits and moves set it, UserRules_Event fills it from
    /// the focused row, and RefreshRules consumes it and clears it.
    /// </summary>
    private IRule? activeRule;
    /// <summary>
    /// Full list from the last load, kept so that clearing the search filter can restore every rule
    /// without reloading.
    /// </summary>
    private IList<IRule>? unfilteredDataSource;
    /// <summary>
    /// Search index mapping each loaded rule to its searchable text. It is built on the first
    /// filter change after a load and dropped by each RefreshRules.
    /// </summary>
    private Dictionary<IRule, string>? searchTexts;
    /// <summary>
    /// Border pens for the search pill: unfocused, focused and filter-active. InitPens recreates
    /// them whenever the theme changes.
    /// </summary>
    private Pen? borderPen;
    private Pen? borderPenFocused;
    private Pen? borderPenSearch;
    /// <summary>
    /// Rule id to select once after the next load; RefreshRules reads it and resets it to null.
    /// </summary>
    private ulong? preselectedRuleId;

    /// <summary>
    /// Parameterless constructor opening the window on local-mode defaults: no account and no
    /// local-default flag.
    /// </summary>
    private formRuleManager() : this(null, false)
    {
    }

    /// <summary>
    /// Row index above which the drag insertion line is drawn. The value -1 means no line, and
    /// RowCount means the line sits after the last row.
    /// </summary>
    private int dragDropDelimiterLine = -1;

    /// <summary>
    /// Builds the designer controls, moves the search box into a new right-hand column of the top
    /// layout, assigns toolbar icons and creates the four grid columns for the given account. Rules
    /// are not loaded here: loading waits for OnLoad, which also wires the account and rule events.
    /// </summary>
    private formRuleManager(IServerRulesAccount? selectedAccount, bool showLocalDefault)
    {
        this.InitializeComponent();

        // The column count must grow before the search box is added at column 2; without it the
        // cell index would fall outside the layout.
        this.tableLayout_Top!.ColumnCount++;
        // The new column is a fixed 230 pixels wide, and the search box is anchored right within
        // it.
        this.tableLayout_Top!.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 230));
        this.tableLayout_Top!.Controls.Add(this.controlSearchTextbox, 2, 0);
        this.tableLayout_Top!.Paint += this.TableLayout_Top_Paint;
        this.tableLayout_Top!.Layout += this.TableLayout_Top_Layout;
        this.controlSearchTextbox!.Anchor = AnchorStyles.Right;

        this.InitPens();

        this.stripButton_ActionButton!.ImageList = MailClient.MultiResImageResources.New;
        this.stripButton_Edit!.ImageList = MailClient.MultiResImageResources.Edit;
        this.stripButton_Delete!.ImageList = MailClient.MultiResImageResources.Trash;
        this.stripButton_Apply!.ImageList = MailClient.MultiResImageResources.Tick;
        this.stripButton_MoveUp!.ImageList = MailClient.MultiResImageResources.Up;
        this.stripButton_MoveDown!.ImageList = MailClient.MultiResImageResources.Down;
        this.stripButton_Duplicate!.ImageList = MailClient.MultiResImageResources.Duplicate;

        this.defaultAccount = selectedAccount;
        this.showLocalDefault = showLocalDefault;

        // The check column uses the grid's preferred check-box width but never less than 24, and
        // it stays fixed while the other columns auto-resize.
        this.activeColumn = new DataGridColumn("check", string.Empty, Math.Max(24, this.dataGridRules!.GetPreferredCheckboxColumnWidth()))
        {
            EditMode = EditModeType.ClickInEditableCell,
            DisplayMode = DataGridColumn.DisplayModeType.Image,
            HorizontalAlign = HorizontalAlignment.Center,
            ContentHorizontalAlign = HorizontalAlignment.Center,
            ContentVerticalAlign = VerticalAlignment.Center,
            UseFixedWidth = true,
        };
        // Binds the check-box image to each rule's Active value.
        this.activeColumn.SetBindingCheckBox("Active");

        // Name column bound directly to the rule's Name, and read-only; rules are changed only
        // through the wizard.
        this.nameColumn = new DataGridColumn(string.Empty, 200)
        {
            PreferredWidth = 170,
            Binding = "Name",
            Text = global::MailClient.Resources.UI.Forms.RuleName,
            EditMode = EditModeType.NeverEdit,
            MayContainEmoji = true,
        };

        // With custom binding, this column's cell text is supplied by dataGridRules_CellNeedText
        // as either the receive text or the send text.
        this.invocationColumn = new DataGridColumn(string.Empty, 100)
        {
            PreferredWidth = 100,
            UseCustomBinding = true,
            Text = global::MailClient.Resources.UI.Forms.RuleInvocation,
            EditMode = EditModeType.NeverEdit,
        };

        // Scope cell text also comes from dataGridRules_CellNeedText, resolving account names at
        // paint time.
        this.scopeColumn = new DataGridColumn(string.Empty, 100)
        {
            PreferredWidth = 100,
            UseCustomBinding = true,
            Text = global::MailClient.Resources.UI.Forms.RuleScope,
            EditMode = EditModeType.NeverEdit,
            MayContainEmoji = true,
        };

        // Installs the column set right away so the grid has columns before the first load in
        // OnLoad.
        this.SetDatagridColumns(selectedAccount);

        // AfterPaint draws the drag-and-drop insertion marker on top of the rows.
        this.dataGridRules.AfterPaint += this.dataGridRules_AfterPaint;

        // Drag-and-drop events implement reordering by dragging a single rule to a new row.
        this.dataGridRules.ItemDrag += this.dataGridRules_ItemDrag;
        this.dataGridRules.DragDrop += this.dataGridRules_DragDrop;
        this.dataGridRules.DragEnter += this.dataGridRules_DragEnter;
        this.dataGridRules.DragOver += this.dataGridRules_DragOver;
        this.dataGridRules.DragLeave += this.dataGridRules_DragLeave;

        if (!UIUtils.DesignMode)
        {
            this.Icon = BrandingUtils.ApplicationIcon;
        }
    }

    /// <summary>
    /// Subscribes this form to rule changes on every server-rules account in the sequence. Binding
    /// accounts also report changes to their child list, so children added later get subscribed as
    /// well. Callers pass flattened lists from GetAccounts or AllAccounts, so nested children are
    /// covered.
    /// </summary>
    private void RegisterEvents(IEnumerable<IAccount> accounts)
    {
        foreach (var ac in accounts)
        {
            if (ac is IServerRulesAccount account)
            {
                account.RuleAdded += this.UserRules_Event;
                account.RuleRemoved += this.UserRules_Event;
                account.RuleChanged += this.UserRules_Event;
            }

            if (ac is IBindingAccount binding)
            {
                binding.Accounts.CollectionChanged += this.Accounts_CollectionChanged;
            }
        }
    }

    /// <summary>
    /// Reverses RegisterEvents for the same accounts, leaving no handler that would keep this form
    /// alive after accounts are removed.
    /// </summary>
    private void UnregisterEvents(IEnumerable<IAccount> accounts)
    {
        foreach (var ac in accounts)
        {
            if (ac is IServerRulesAccount account)
            {
                account.RuleAdded -= this.UserRules_Event;
                account.RuleRemoved -= this.UserRules_Event;
                account.RuleChanged -= this.UserRules_Event;
            }

            if (ac is IBindingAccount binding)
            {
                binding.Accounts.CollectionChanged -= this.Accounts_CollectionChanged;
            }
        }
    }

    /// <summary>
    /// Receives rule events from local rules and from every subscribed account, and decides whether
    /// they concern the list on screen. In local mode only events touching a LocalRule matter; with
    /// an account selected, only rules whose AccountId equals that account's ConfigurationUID
    /// matter. A relevant event posts a reload to the UI thread.
    /// </summary>
    private void UserRules_Event(object? sender, RuleEventArgs e)
    {
        lock (this)
        {
            if (this.refreshNeeded)
            {
                return;
            }

            if (this.stripButtonAccounts!.SelectedAccount == null)
            {
                // Events about server-side rules are ignored while local rules are shown.
                if (e.Rules.Any(r => r is LocalRule))
                {
                    Marshalling.SafeBeginInvoke(this, () =>
                    {
                        // If an edit already set activeRule, it is kept; otherwise the currently
                        // focused row is remembered so the reload keeps the selection in place.
                        if (this.activeRule == null)
                        {
                            this.activeRule = this.dataGridRules!.FocusedItem as IRule;
                        }

                        this.RefreshRules();
                    });
                }
            }
            else if (e.Rules.Any(r => r.AccountId == this.stripButtonAccounts.SelectedAccount!.Configuration.ConfigurationUID))
            {
                Marshalling.SafeBeginInvoke(this, () =>
                {
                    if (this.activeRule == null)
                    {
                        this.activeRule = this.dataGridRules!.FocusedItem as IRule;
                    }

                    this.RefreshRules();
                });
            }
        }
    }

    /// <summary>
    /// Opens the window in local mode with no preselected rule.
    /// </summary>
    public static void ShowRules()
    {
        ShowRules(null, false);
    }

    /// <summary>
    /// Opens or reuses the window targeted at the given account. preselectedRuleId is assigned
    /// before Refresh on the open form, and before Show on a new one, because the reload triggered
    /// by either path is what reads it.
    /// </summary>
    public static void ShowRules(IServerRulesAccount? selectedAccount, bool showLocalDefault, ulong? preselectedRuleId = default)
    {
        if (openedForm != null)
        {
            openedForm.preselectedRuleId = preselectedRuleId;
            openedForm.Refresh(selectedAccount, showLocalDefault);
            // Brings the existing window back from minimized or background state.
            openedForm.Restore();
        }
        else
        {
            openedForm = new formRuleManager(selectedAccount, showLocalDefault);
            openedForm.preselectedRuleId = preselectedRuleId;
            openedForm.Show();
        }
    }

    /// <summary>
    /// Rebuilds the column list inside BeginUpdate/EndUpdate. The check column is added only for
    /// local mode or for an account with SupportsRuleDisable; an account without it shows just
    /// name, invocation and scope.
    /// </summary>
    private void SetDatagridColumns(IServerRulesAccount? selectedAccount)
    {
        this.dataGridRules!.BeginUpdate();
        this.dataGridRules.Columns.Clear();
        if (selectedAccount == null || selectedAccount.SupportsRuleDisable)
        {
            this.dataGridRules.Columns.Add(this.activeColumn);
        }

        this.dataGridRules.Columns.Add(this.nameColumn);
        this.dataGridRules.Columns.Add(this.invocationColumn);
        this.dataGridRules.Columns.Add(this.scopeColumn);
        this.dataGridRules.EndUpdate();
    }

    /// <summary>
    /// Subscriptions are made here rather than in the constructor, and OnFormClosed undoes them.
    /// The first Refresh then loads rules, and the header image is set afterwards because it is
    /// looked up among the columns by name.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        this.stripButtonAccounts!.AccountChanged += this.stripButtonAccounts_AccountChanged;
        // Account list changes move event subscriptions and may force a retarget when the selected
        // account is removed.
        Program.AccountManager.Accounts.CollectionChanged += this.Accounts_CollectionChanged;
        Program.AccountManager.OnlineChanged += this.Accounts_OnlineChanged;

        // AllAccounts is passed as the list to subscribe.
        this.RegisterEvents(Program.AccountManager.AllAccounts);

        // Local client rules raise the same three events as server accounts and share one handler.
        Program.MailFilterManager.UserRules.RuleAdded += this.UserRules_Event;
        Program.MailFilterManager.UserRules.RuleRemoved += this.UserRules_Event;
        Program.MailFilterManager.UserRules.RuleChanged += this.UserRules_Event;

        this.Refresh(this.defaultAccount, this.showLocalDefault);

        this.setDataGridImages();
    }

    /// <summary>
    /// Keeps event subscriptions in step with the account tree, flattening each removed or added
    /// account and its nested children through GetAccounts. If the selected account no longer
    /// resolves by id, the window retargets to defaultAccount looked up again by id. That lookup
    /// yields null when it is gone too or is not a server-rules account, which lets Refresh choose
    /// a fallback.
    /// </summary>
    private void Accounts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccount> e)
    {
        if (e.OldItems != null)
        {
            this.UnregisterEvents(e.OldItems.SelectMany(a => GetAccounts(a)));
        }

        if (e.NewItems != null)
        {
            this.RegisterEvents(e.NewItems.SelectMany(a => GetAccounts(a)));
        }

        if (this.stripButtonAccounts!.SelectedAccount != null
            && Program.AccountManager.GetAccountById(this.stripButtonAccounts.SelectedAccount.Configuration.ConfigurationUID) == null)
        {
            Marshalling.SafeBeginInvoke(this, () =>
                this.Refresh(Program.AccountManager.GetAccountById(this.defaultAccount?.Configuration.ConfigurationUID) as IServerRulesAccount, this.showLocalDefault));
        }
    }

    /// <summary>
    /// Any account's online status change triggers a reload on the UI thread, since RefreshRules
    /// renders the offline state itself.
    /// </summary>
    private void Accounts_OnlineChanged(object? sender, OnlineStatusEventArgs e)
    {
        Marshalling.SafeBeginInvoke(this, this.RefreshRules);
    }

    /// <summary>
    /// Chooses the rule source and reloads. When the account drop-down holds a single entry, the
    /// selector is hidden and local rules are shown. Otherwise a null account with showLocalDefault
    /// false becomes the first server-rules child of the default local account, and an account
    /// without server rule support falls back to null. The choice is stored for later fallbacks,
    /// selected in the drop-down and used to rebuild the columns before reloading.
    /// </summary>
    private void Refresh(IServerRulesAccount? defaultAccount, bool showLocalDefault)
    {
        if (this.stripButtonAccounts!.DropDown!.Items.Count == 1)
        {
            this.stripButtonAccounts.Visibility = ToolStripItemVisibility.Never;
            this.stripButtonAccounts.SelectAccount(null);
        }
        else
        {
            this.stripButtonAccounts.Visibility = ToolStripItemVisibility.Always;

            if (defaultAccount == null && !showLocalDefault)
            {
                // Example: a default local account with children A (no server rules interface) and
                // B (IServerRulesAccount) yields B.
                defaultAccount = (IServerRulesAccount?)Program.AccountManager.DefaultLocalAccount.Accounts.OfType<IServerRulesAccount>().FirstOrDefault();
            }

            // An account that cannot hold server rules is shown as local mode instead.
            if (defaultAccount != null && !defaultAccount.SupportsServerRules)
            {
                defaultAccount = null;
            }

            this.defaultAccount = defaultAccount;
            this.showLocalDefault = showLocalDefault;

            this.stripButtonAccounts.SelectAccount(defaultAccount);
            this.SetDatagridColumns(defaultAccount);
        }

        // Runs in both branches, so the grid always reflects the final selection.
        this.RefreshRules();
    }

    /// <summary>
    /// Undoes the subscriptions made in OnLoad, so account and rule events no longer reach a closed
    /// form, and frees the single-instance slot.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        Program.AccountManager.Accounts.CollectionChanged -= this.Accounts_CollectionChanged;
        Program.AccountManager.OnlineChanged -= this.Accounts_OnlineChanged;

        this.UnregisterEvents(Program.AccountManager.AllAccounts);

        Program.MailFilterManager.UserRules.RuleAdded -= this.UserRules_Event;
        Program.MailFilterManager.UserRules.RuleRemoved -= this.UserRules_Event;
        Program.MailFilterManager.UserRules.RuleChanged -= this.UserRules_Event;

        openedForm = null;

        base.OnFormClosed(e);
    }

    /// <summary>
    /// Keeps the waiting overlay the same colour as the grid it covers.
    /// </summary>
    protected override void setTheme(IColorTheme theme)
    {
        base.setTheme(theme);
        this.controlWaiting!.BackColor = this.dataGridRules!.BackColor;
    }

    /// <summary>
    /// The user picked another account: columns depend on rule-disable support, rules are reloaded,
    /// and the check column header image is applied again.
    /// </summary>
    private void stripButtonAccounts_AccountChanged(object? sender, EventArgs e)
    {
        this.SetDatagridColumns(this.stripButtonAccounts!.SelectedAccount);
        this.RefreshRules();
        this.setDataGridImages();
    }

    /// <summary>
    /// Escape closes the manager.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
        switch (keyData)
        {
            case Keys.Escape:
                this.Close();
                return true;
        }

        return base.ProcessDialogKey(keyData);
    }

#pragma warning disable VSTHRD100
    /// <summary>
    /// Runs before the focused control sees the key. Select-all is taken over only in local mode,
    /// matching RefreshRules, which enables multi-selection only without an account. Delete, copy
    /// and paste map to the rule operations.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (keyData.IsSelectAll() && this.stripButtonAccounts!.SelectedAccount == null)
        {
            this.dataGridRules!.SelectAll();
            return true;
        }

        switch (keyData.Compat())
        {
            case Keys.Delete:
                this.DeleteRules();
                return true;

            default:
            {
                if (KeysExtensions.IsCopy(keyData))
                {
                    this.CopyToClipboard();
                    return true;
                }

                if (KeysExtensions.IsPaste(keyData))
                {
                    this.PasteFromClipboard();
                    return true;
                }

                break;
            }
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }
#pragma warning restore VSTHRD100

    /// <summary>
    /// Puts the selected rules on the clipboard as editor models. Each rule is converted by the
    /// composer and tagged with its source account id so a later paste can refuse cross-account
    /// folder actions. A rule the composer cannot parse becomes a bare UIRule with only its name,
    /// active flag and empty script. Clipboard access errors of type ExternalException are
    /// swallowed.
    /// </summary>
    private void CopyToClipboard()
    {
        var dataObject = RuleDataObject.Create(this.dataGridRules!.SelectedItems.OfType<IRule>().Select(r =>
        {
            try
            {
                var rule = UIRule.CreateFromComposer(r, Program.ErrorReporterFactory);
                rule.originalAccountId = r.AccountId;
                return rule;
            }
            catch
            {
                return new UIRule(r.Name, r.Active, string.Empty);
            }
        }));

        // Nothing is placed on the clipboard when RuleDataObject.Create returns null.
        if (dataObject == null)
        {
            return;
        }

        // Marks the data as a copy rather than a move for applications that read the preferred
        // effect.
        dataObject.PreferredDropEffect = DragDropEffects.Copy;

        try
        {
            Clipboard.SetDataObject(dataObject);
        }
        catch (ExternalException)
        {
        }
    }

    /// <summary>
    /// Ignores clipboard content that is not rule data; each pasted rule is saved as a new copy
    /// into the current target.
    /// </summary>
    private void PasteFromClipboard()
    {
        var data = BaseDataObject.GetClipboardDataObject();
        if (data == null || !RuleDataObject.IsRuleDataObject(data))
        {
            return;
        }

        foreach (var rule in RuleDataObject.GetRules(data))
        {
            this.SaveRule(rule);
        }
    }

    /// <summary>
    /// Shared warning for rules that cannot be converted or copied to the current target.
    /// </summary>
    private void ShowUnsupportedConversionMessage()
    {
        MessageBox.Show(
            this,
            global::MailClient.Resources.UI.Forms.RuleConversionRuleCannotBeCopied,
            global::MailClient.Resources.UI.Forms.CannotSaveRule,
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Saves a UIRule as a new rule in the current target, prefixing its name with the copy prefix
    /// resource. Rules the UI cannot edit are rejected, and so are folder move or copy rules whose
    /// source and destination account ids are both known and differ. A server target converts the
    /// rule and saves it through the long-operation service with errors shown in a message box;
    /// local mode creates a client rule from Sieve text plus the serialized editor form.
    /// </summary>
    private void SaveRule(UIRule rule)
    {
        if (!rule.CanBeEditedInUI)
        {
            this.ShowUnsupportedConversionMessage();
            return;
        }

        var originalAccountId = rule.originalAccountId;
        var destAccountId = this.stripButtonAccounts!.SelectedAccount?.Configuration.ConfigurationUID;
        // Example: a rule copied from account A with a move-to-folder action, pasted while account
        // B is selected, is refused. Pasted in local mode, destAccountId is null, so the check is
        // skipped.
        if (rule.moveToFolder || rule.moveCopyToFolder)
        {
            if (originalAccountId != null && destAccountId != null && originalAccountId != destAccountId)
            {
                this.ShowUnsupportedConversionMessage();
                return;
            }
        }

        if (this.stripButtonAccounts.SelectedAccount != null)
        {
            IRule? serverRule = null;
            try
            {
                // Conversion to the account's server format can throw for unsupported actions,
                // which is reported as the same warning.
                serverRule = wizardRule.ConvertComposedRuleToServerRule(rule, this.stripButtonAccounts!.SelectedAccount);
            }
            catch (UnsupportedConversionException)
            {
                this.ShowUnsupportedConversionMessage();
                return;
            }

            // A null conversion result saves nothing and shows no message.
            if (serverRule == null)
            {
                return;
            }

            serverRule.Name = global::MailClient.Resources.Filters.Base.RuleCopyOfPrefix + " " + rule.name;
            serverRule.Active = rule.active;

            var uiContext = SynchronizationContext.Current;

            // SetRule runs under the long-operation service with its cancellation token; any
            // status other than Complete is reported with the exception text, or with the
            // cancelled or unknown-error text.
            Program.LongOperationService.InitOperation(
                global::MailClient.Resources.UI.Forms.SaveRule,
                cancellationToken =>
                {
                    var result = this.stripButtonAccounts.SelectedAccount!.SetRule(serverRule, cancellationToken);
                    if (result.CompletionStatus != CompletionStatus.Complete)
                    {
                        MessageBox.Show(
                            this,
                            result.Exception?.Message ?? (result.CompletionStatus == CompletionStatus.Cancelled
                                ? global::MailClient.Resources.UI.Forms.Cancelled
                                : global::MailClient.Resources.UI.Forms.UnknownError),
                            global::MailClient.Resources.UI.Forms.CannotSaveRule,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                });
        }
        else
        {
            // The name is changed on the pasted object itself before it is turned into a local
            // rule.
            rule.name = global::MailClient.Resources.Filters.Base.RuleCopyOfPrefix + " " + rule.name;

            // The Sieve text is generated with Normalize and ForceV2. Scope is Account with
            // usingAccountData when usingAccount is set, otherwise All, and the serialized editor
            // form and code version are stored so the wizard can reopen the rule.
            Program.MailFilterManager.UserRules.CreateRule(
                rule.name,
                rule.active,
                rule.invocation,
                rule.ToSieve(SieveConversionOptions.Normalize | SieveConversionOptions.ForceV2),
                rule.usingAccount ? RuleScope.Account : RuleScope.All,
                rule.usingAccount ? rule.usingAccountData : null,
                RuleType.Client,
                rule.Serialize(),
                UIRule.SieveCodeVersion);
        }
    }

    /// <summary>
    /// The check column header image is rendered for a pixel size, so a DPI change needs a new one.
    /// </summary>
    protected override void OnDpiChanged(DpiChangedEventArgs e)
    {
        base.OnDpiChanged(e);
        setDataGridImages();
    }

    /// <summary>
    /// Deletes rules along one of two paths. A multi-selection in local mode gets one confirmation
    /// defaulting to No and deletes every selected LocalRule. Otherwise only the focused rule is
    /// deleted, after an optional confirmation whose don't-ask check box updates the setting.
    /// Server deletion is asynchronous with the toolbar disabled until it finishes, while local
    /// deletion is immediate. This method does not reload the grid itself.
    /// </summary>
    private void DeleteRules()
    {
        if (this.stripButtonAccounts!.SelectedAccount == null && this.dataGridRules!.SelectedItemsCount > 1)
        {
            //
            // Local rules
            //

            var result = new TaskDialog
            {
                Content = global::MailClient.Resources.UI.Forms.formRuleManagerDeleteAllLocalRulesDescription,
                MainIcon = MessageBoxIcon.Question,
                WindowTitle = global::MailClient.Resources.UI.Forms.DeleteRule,
                CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No,
                DefaultButton = TaskDialogResult.No,
            }.Show(this);

            if (result != TaskDialogResult.Yes)
            {
                return;
            }

            // OfType keeps only local rules from the selection, so anything else selected is not
            // deleted.
            var rules = this.dataGridRules.SelectedItems.OfType<LocalRule>().ToList();
            foreach (var rule in rules)
            {
                Program.MailFilterManager.UserRules.DeleteRule(rule);
            }

            // Returns before the final grid refocus that the single-rule path reaches.
            return;
        }
        else
        {
            if (this.dataGridRules!.FocusedItem != null)
            {
                var rule = (IRule)this.dataGridRules.FocusedItem;
                if (Program.Settings.AskBeforeDeletingRule)
                {
                    var task = new TaskDialog
                    {
                        Content = string.Format(global::MailClient.Resources.UI.Forms.AreYouSureYouWantToDelete2, rule.Name),
                        MainIcon = MessageBoxIcon.Question,
                        WindowTitle = global::MailClient.Resources.UI.Forms.DeleteRule,
                        CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No,
                        DefaultButton = TaskDialogResult.Yes,
                        VerificationFlagChecked = false,
                        VerificationText = global::MailClient.Resources.UI.Controls_base.DontAskMeAgain,
                    };
                    var result = task.Show(this);
                    if (result != TaskDialogResult.Yes)
                    {
                        return;
                    }

                    // Ticking the verification box turns off future confirmations.
                    Program.Settings.AskBeforeDeletingRule = !task.VerificationFlagChecked;
                }

                var account = this.stripButtonAccounts!.SelectedAccount;
                if (account != null)
                {
                    this.DisableControlsBeforeServerCall();

                    this.cancellationTokenSource = new();

                    // The result callback may run off the UI thread, so re-enabling the controls
                    // is posted back to the form.
                    account.DeleteRuleAsync(rule, (args, success) =>
                    {
                        if (!success)
                        {
                            MessageBox.Show(
                                this,
                                args.Exception?.Message ?? (args.CompletionStatus == CompletionStatus.Cancelled
                                    ? global::MailClient.Resources.UI.Forms.Cancelled
                                    : global::MailClient.Resources.UI.Forms.UnknownError),
                                global::MailClient.Resources.UI.Forms.CannotSaveRule,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }

                        Marshalling.SafeBeginInvoke(this, this.EnableControlsAfterServerCall);
                    }, this.cancellationTokenSource.Token);
                }
                else if (rule is LocalRule localRule)
                {
                    Program.MailFilterManager.UserRules.DeleteRule(localRule);
                }
                else
                {
                    // A non-local rule with no account selected has no place to be deleted from.
                    throw new ArgumentException("Rule is not local but no account defined");
                }
            }
        }

        // Returns keyboard focus to the grid after the toolbar click or dialog.
        this.dataGridRules.Select();
    }

    /// <summary>
    /// Gives the column named "check" a TickGray header image sized for a scaled 16x16 box. When
    /// the check column is absent from the grid, the loop finds nothing and sets no image.
    /// </summary>
    private void setDataGridImages()
    {
        foreach (var column in this.dataGridRules!.Columns.Cast<DataGridColumn>())
        {
            if (column.Name == "check")
            {
                var imageSize = ScaleUtils.Scale(this, new Size(16, 16));
                var image = MailClient.MultiResImageResources.TickGray.GetSuitableImageForSize(imageSize, false);
                column.Image = image;
                break;
            }
        }
    }

    /// <summary>
    /// Restores the New and account buttons, recomputes edit, delete, move, apply and duplicate
    /// from the current data, and hides the waiting overlay.
    /// </summary>
    private void EnableControlsAfterServerCall()
    {
        this.stripButton_ActionButton!.Enabled = true;
        this.stripButtonAccounts!.Enabled = true;

        this.UpdateUpDownButtons();

        this.controlWaiting!.Visible = false;
    }

    /// <summary>
    /// Disables every rule action before a server call. With offline true, the account selector
    /// stays enabled and no waiting overlay appears, so the user can switch to another account
    /// while this one is unreachable.
    /// </summary>
    private void DisableControlsBeforeServerCall(bool offline = false)
    {
        this.stripButton_ActionButton!.Enabled = false;

        this.stripButton_Edit!.Enabled = false;
        this.stripButton_Delete!.Enabled = false;
        this.stripButton_Apply!.Enabled = false;

        this.stripButton_MoveUp!.Enabled = false;
        this.stripButton_MoveDown!.Enabled = false;

        this.stripButton_Duplicate!.Enabled = false;

        if (!offline)
        {
            this.stripButtonAccounts!.Enabled = false;
            this.controlWaiting!.Visible = true;
        }
    }

    /// <summary>
    /// Central reload, with three cases. An offline selected account shows an empty list, keeps the
    /// selector usable and posts an offline message. Local mode loads the local rules
    /// synchronously, skipping blacklist-address rules. An online server account shows the waiting
    /// state and loads asynchronously, posting the result to the captured UI context. activeRule
    /// and preselectedRuleId are consumed once, the search index is dropped, and multi-selection is
    /// enabled only in local mode.
    /// </summary>
    private void RefreshRules()
    {
        lock (this)
        {
            this.refreshNeeded = false;
        }

        var activate = this.activeRule;
        this.activeRule = null;

        var preselectedRuleId = this.preselectedRuleId;
        this.preselectedRuleId = default(ulong?);

        var account = this.stripButtonAccounts!.SelectedAccount;
        this.searchTexts = null;
        this.dataGridRules!.MultiSelect = account == null;

        // True only when an account is selected and reports itself offline; in local mode the null
        // account makes the expression false.
        if (!(account?.IsOnline ?? true))
        {
            this.DisableControlsBeforeServerCall(true);
            this.unfilteredDataSource = new List<IRule>();
            ReloadRules(this.unfilteredDataSource, null);
            this.ReapplySearchFilter();

            // The message is posted rather than shown inline so the reload finishes first.
            Marshalling.SafeBeginInvokeNoCheck(this, delegate
            {
                MessageBox.Show(this, global::MailClient.Resources.UI.Forms.ServerRulesAccountOffline, this.Text);
            });
        }
        else if (account == null)
        {
            // Blacklist-address rules are filtered out of the local list.
            this.unfilteredDataSource = Program.MailFilterManager.UserRules.GetRules()
                .Where(r => r.Type != RuleType.BlacklistAddresses)
                .Cast<IRule>().ToList();

            if (preselectedRuleId.HasValue)
            {
                var rid = preselectedRuleId.GetValueOrDefault();
                // Also stored in activeRule so a later filter clear refocuses the preselected
                // rule.
                activate = this.activeRule = this.unfilteredDataSource.FirstOrDefault(r => r.Id == rid);
            }

            this.ReloadRules(this.unfilteredDataSource, activate);
            this.ReapplySearchFilter();
            this.EnableControlsAfterServerCall();
            this.UpdateUpDownButtons();
        }
        else
        {
            this.DisableControlsBeforeServerCall();
            // Captured on the UI thread so the async callback can marshal its grid updates back
            // through Post.
            var uiContext = SynchronizationContext.Current!;

            this.cancellationTokenSource = new();
            account.GetRulesAsync(
                (args, rules) => uiContext.Post(s =>
            {
                // The window may have been closed while the server call was pending.
                if (this.IsDisposed)
                {
                    // Disposed in the meantime.
                    return;
                }

                if (args.CompletionStatus == CompletionStatus.Complete)
                {
                    this.unfilteredDataSource = rules.ToList<IRule>();

                    // Select the latest rule.
                    IRule? selected = null;
                    if (activate != null)
                    {
                        // Matched by Id rather than by reference because the list has just been
                        // reloaded. The remembered rule takes precedence over a preselected id.
                        selected = this.unfilteredDataSource.FirstOrDefault(r => r.Id == activate.Id);
                    }
                    else if (preselectedRuleId.HasValue)
                    {
                        var rid = preselectedRuleId.GetValueOrDefault();
                        selected = this.unfilteredDataSource.FirstOrDefault(r => r.Id == rid);
                    }

                    this.ReloadRules(this.unfilteredDataSource, selected);
                    this.ReapplySearchFilter();
                }
                else
                {
                    MessageBox.Show(
                        this,
                        args.Exception?.Message ?? (args.CompletionStatus == CompletionStatus.Cancelled
                            ? global::MailClient.Resources.UI.Forms.Cancelled
                            : global::MailClient.Resources.UI.Forms.UnknownError),
                        global::MailClient.Resources.UI.Forms.CannotLoadRules,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    // After a failed load the grid is bound to an empty list rather than left
                    // showing rules from the previous account.
                    this.unfilteredDataSource = new List<IRule>();
                    this.ReloadRules(this.unfilteredDataSource, null);
                    this.ReapplySearchFilter();
                }

                this.EnableControlsAfterServerCall();
                this.UpdateUpDownButtons();
            }, null), this.cancellationTokenSource.Token);
        }
    }

    /// <summary>
    /// After a reload binds the full list, asks the search box to filter again when a search is
    /// active, so the grid is narrowed to the current search text once more.
    /// </summary>
    private void ReapplySearchFilter()
    {
        if (this.controlSearchTextbox!.IsFiltered)
        {
            this.controlSearchTextbox.Filter();
        }
    }

    /// <summary>
    /// Rebinds the grid to a list inside BeginUpdate/EndUpdate. It focuses and selects the given
    /// rule; if that leaves no focused index and rows exist, the first row is selected. The focused
    /// row is then scrolled into view. Example: refocusing a rule that a filter excluded ends with
    /// the first matching row selected.
    /// </summary>
    private void ReloadRules(IList<IRule> rules, IRule? selectedRule)
    {
        var bindableList = new BindableList<IRule>(rules);

        this.dataGridRules!.BeginUpdate();
        this.dataGridRules.SetDataSource(bindableList);

        if (selectedRule != null)
        {
            this.dataGridRules.FocusedItem = selectedRule;
            if (this.dataGridRules.FocusedIndex >= 0)
            {
                // Selection is reduced to the focused row alone.
                this.dataGridRules.SelectedIndices = [this.dataGridRules.FocusedIndex];
            }
        }

        if (this.dataGridRules.FocusedIndex < 0 && this.dataGridRules.ItemsCount > 0)
        {
            this.dataGridRules.SelectFirst();
        }

        this.dataGridRules.EnsureVisible();

        this.dataGridRules.EndUpdate();
    }

    /// <summary>
    /// Opens the rule wizard for a new rule; a null account means a local rule.
    /// </summary>
    private void stripButtonNewRule_Click(object? sender, EventArgs e)
    {
        wizardRule.ShowWizard(this, null, this.stripButtonAccounts!.SelectedAccount);
    }

    /// <summary>
    /// Opens the focused rule for editing and remembers it so the reload after saving refocuses it.
    /// Local blacklist-address rules open their own address selector instead of the wizard. An
    /// InvalidOperationException raised while opening the editor is shown as an error.
    /// </summary>
    private void stripButtonModifyRule_Click(object? sender, EventArgs e)
    {
        if (this.dataGridRules!.FocusedItem != null)
        {
            try
            {
                if (this.dataGridRules.FocusedItem is IRule rule)
                {
                    this.activeRule = rule;
                    if (rule is LocalRule localRule && localRule.Type == RuleType.BlacklistAddresses)
                    {
                        wizardRuleFormBlacklistAddressSelector.Show(this, localRule);
                    }
                    else
                    {
                        wizardRule.ShowWizard(this, rule, this.stripButtonAccounts!.SelectedAccount);
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                MessageBox.Show(this, exception.Message, global::MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Toolbar delete shares DeleteRules with the Delete key.
    /// </summary>
    private void stripButtonDelete_Click(object? sender, EventArgs e)
    {
        this.DeleteRules();
    }

    /// <summary>
    /// Moves the focused rule one step up, remembering it so the reload triggered by the change
    /// keeps it selected.
    /// </summary>
    private void stripButtonMoveUp_Click(object? sender, EventArgs e)
    {
        if (this.dataGridRules!.FocusedItem != null)
        {
            var rule = (IRule)this.dataGridRules.FocusedItem;

            this.activeRule = rule;

            this.MoveUp(rule);
        }

        this.dataGridRules!.Select();
    }

    /// <summary>
    /// Raises a rule's priority by one step. On a server account it posts the toolbar disable to
    /// the UI thread, since drag-and-drop calls this from a worker. It creates a new cancellation
    /// source, links it to the caller's token and asks the account to move the rule. Local rules
    /// move synchronously. onCompleted runs after the outcome in both cases, letting a caller wait
    /// for each step.
    /// </summary>
    private void MoveUp(IRule rule, CancellationToken? ct = default, Action? onCompleted = null)
    {
        // We have to refresh different source of rules...
        // Local rules:
        //  Simple, refresh from the mail filter manager...
        // Server rules:
        //  Load rules - move rule - save all moved
        var account = this.stripButtonAccounts!.SelectedAccount;
        if (account != null)
        {
            Marshalling.SafeBeginInvoke(this, () => this.DisableControlsBeforeServerCall());

            this.cancellationTokenSource = new();

            if (ct != null)
            {
                // Cancelling the caller's operation also cancels this server move.
                ct.Value.Register(this.cancellationTokenSource.Cancel);
            }

            account.MovePriorityAsync(rule, false, (args, success) =>
            {
                switch (success)
                {
                    // A rule missing on the server produces no message.
                    case RuleMoveResult.RuleNotFound:
                        // Ignore - it may had been previously deleted.
                        break;
                    default:
                        // For ServerFailure the text comes from the exception, or from the
                        // cancelled or unknown-error resource; every other value reaching this
                        // branch shows the client-side save error.
                        var errorMsg = success == RuleMoveResult.ServerFailure ? args.Exception?.Message
                            ?? (args.CompletionStatus == CompletionStatus.Cancelled
                                ? global::MailClient.Resources.UI.Forms.Cancelled
                                : global::MailClient.Resources.UI.Forms.UnknownError) :
                                global::MailClient.Resources.UI.Forms.CannotSaveRuleClient;

                        MessageBox.Show(
                            this,
                            errorMsg,
                            global::MailClient.Resources.UI.Forms.CannotSaveRule,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        break;
                }

                Marshalling.SafeBeginInvoke(this, () => this.EnableControlsAfterServerCall());
                // Invoked from the callback whatever the result, so a drag loop waiting on it is
                // always released.
                onCompleted?.Invoke();
            }, this.cancellationTokenSource.Token);
        }
        else if (rule is LocalRule localRule)
        {
            // Local order change is immediate; the grid updates through the RuleChanged event.
            Program.MailFilterManager.UserRules.IncreaseRuleOrder(localRule);
            onCompleted?.Invoke();
        }
        else
        {
            throw new ArgumentException("Rule is not local but no account defined");
        }
    }

    /// <summary>
    /// Mirror of the move-up click for the opposite direction.
    /// </summary>
    private void stripButtonMoveDown_Click(object? sender, EventArgs e)
    {
        if (this.dataGridRules!.FocusedItem != null)
        {
            var rule = (IRule)this.dataGridRules.FocusedItem;

            this.activeRule = rule;

            this.MoveDown(rule);
        }

        this.dataGridRules!.Select();
    }

    /// <summary>
    /// Same flow as MoveUp, with the direction flag passed as true to MovePriorityAsync and
    /// DecreaseRuleOrder used for local rules.
    /// </summary>
    private void MoveDown(IRule rule, CancellationToken? ct = default, Action? onCompleted = null)
    {
        // We have to refresh different source of rules...
        // Local rules:
        //  Simple, refresh from the mail filter manager...
        // Server rules:
        //  Load rules - move rule - save all moved
        var account = this.stripButtonAccounts!.SelectedAccount;
        if (account != null)
        {
            Marshalling.SafeBeginInvoke(this, () => this.DisableControlsBeforeServerCall());

            var uiContext = SynchronizationContext.Current!;

            this.cancellationTokenSource = new();

            if (ct != null)
            {
                ct.Value.Register(this.cancellationTokenSource.Cancel);
            }

            account.MovePriorityAsync(rule, true, (args, success) =>
            {
                switch (success)
                {
                    case RuleMoveResult.RuleNotFound:
                        // Ignore - it may had been previously deleted.
                        break;
                    default:
                        var errorMsg = success == RuleMoveResult.ServerFailure ? args.Exception?.Message
                            ?? (args.CompletionStatus == CompletionStatus.Cancelled
                                ? global::MailClient.Resources.UI.Forms.Cancelled
                                : global::MailClient.Resources.UI.Forms.UnknownError) :
                                global::MailClient.Resources.UI.Forms.CannotSaveRuleClient;

                        MessageBox.Show(
                            this,
                            errorMsg,
                            global::MailClient.Resources.UI.Forms.CannotSaveRule,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        break;
                }

                Marshalling.SafeBeginInvoke(this, () => this.EnableControlsAfterServerCall());
                onCompleted?.Invoke();
            }, this.cancellationTokenSource.Token);
        }
        else if (rule is LocalRule localRule)
        {
            // Local rules move immediately, and the completion callback follows at once.
            Program.MailFilterManager.UserRules.DecreaseRuleOrder(localRule);
            onCompleted?.Invoke();
        }
        else
        {
            throw new ArgumentException("Rule is not local but no account defined");
        }
    }

    /// <summary>
    /// Opens the apply dialog modally with the focused rule (possibly null), the selected account
    /// and the rules currently bound to the grid. When a search is active these are the filtered
    /// rules; when nothing is bound, the list is empty.
    /// </summary>
    private void stripButtonApply_Click(object? sender, EventArgs e)
    {
        var rule = this.dataGridRules!.FocusedItem as IRule;
        var account = this.stripButtonAccounts!.SelectedAccount;
        var availableFilters = this.dataGridRules.DataSource?.OfType<IRule>().ToList() ?? [];

        using (var frm = new formApplyRule(rule, account, availableFilters))
        {
            frm.ShowDialog(this);
        }
    }

    /// <summary>
    /// Duplicates the selected rules into the current target through SaveRule. Unlike copy, it sets
    /// no source account id, so the cross-account folder check never applies. ToList converts all
    /// rules before any save starts.
    /// </summary>
    private void stripButtonDuplicate_Click(object? sender, EventArgs e)
    {
        foreach (var rule in this.dataGridRules!.SelectedItems.OfType<IRule>().Select(r =>
        {
            try
            {
                return UIRule.CreateFromComposer(r, Program.ErrorReporterFactory);
            }
            catch
            {
                return new UIRule(r.Name, r.Active, string.Empty);
            }
        }).ToList())
        {
            this.SaveRule(rule);
        }
    }

    /// <summary>
    /// Supplies text for the two custom-bound columns. Scope shows the all-accounts or
    /// all-local-accounts text, or the owning account's name in brackets; an account id that no
    /// longer resolves shows the deleted-account text. Invocation shows the receive text for
    /// Receive and the send text for every other value.
    /// </summary>
    private void dataGridRules_CellNeedText(object? sender, DataGridCellNeedValueEventArgs e)
    {
        if (e.Column == this.scopeColumn)
        {
            IRule rule = (IRule)e.BoundObject;

            switch (rule.Scope)
            {
                case RuleScope.All:
                    e.Value = global::MailClient.Resources.UI.Forms.AllAccounts;
                    break;
                case RuleScope.Local:
                    e.Value = global::MailClient.Resources.UI.Forms.AllLocalAccounts;
                    break;
                case RuleScope.Account:
                    var account = Program.AccountManager.GetAccountById(rule.AccountId);
                    if (account != null)
                    {
                        e.Value = "[" + account.Configuration.AccountName + "]";
                    }
                    else
                    {
                        e.Value = global::MailClient.Resources.UI.Forms.DeletedAccount;
                    }

                    break;
            }
        }
        else if (e.Column == this.invocationColumn)
        {
            IRule rule = (IRule)e.BoundObject;

            e.Value = rule.Invocation == RuleInvocation.Receive
                ? global::MailClient.Resources.UI.Forms.OnReceive
                : global::MailClient.Resources.UI.Forms.OnSend;
        }
    }

    /// <summary>
    /// Double-clicking any cell except the check box opens the editor, so toggling a rule does not
    /// also open it.
    /// </summary>
    private void dataGridRules_CellDoubleClicked(object? sender, DataGridCellClickedEventArgs e)
    {
        if (e.Column != this.activeColumn)
        {
            this.stripButtonModifyRule_Click(sender, e);
        }
    }

    /// <summary>
    /// With a server account selected, clicking the check box sends the toggled rule to the server.
    /// In local mode this handler sends nothing.
    /// </summary>
    private void dataGridRules_CellClicked(object? sender, DataGridCellClickedEventArgs e)
    {
        if (e.Column == this.activeColumn && this.stripButtonAccounts!.SelectedAccount != null)
        {
            this.CommunicateRulesWithChangedActivity([(IRule)e.BoundObject.EnsureNotNull()]);
        }
    }

    private void dataGridRules_FocusedIndexChanged(object? sender, DataGridFocusedIndexChangedEventArgs e)
    {
        this.UpdateUpDownButtons();
    }

    /// <summary>
    /// Recomputes toolbar availability. Move up and down are disabled while a search filter is
    /// active, when the account lacks SupportsRuleMove (local mode counts as movable), when the
    /// list is empty, or when the focused rule is already first or last. Apply needs only a bound
    /// list, even an empty one; edit, delete and duplicate need at least one rule. Example: with
    /// three rules and the first focused, Up is off and Down is on.
    /// </summary>
    private void UpdateUpDownButtons()
    {
        var focusedItem = this.dataGridRules!.FocusedItem;
        var datasource = this.dataGridRules.DataSource;

        var canMoveRule = this.stripButtonAccounts!.SelectedAccount?.SupportsRuleMove ?? true;
        var isFiltered = this.controlSearchTextbox!.IsFiltered;
        this.stripButton_MoveUp!.Enabled = !isFiltered && canMoveRule && datasource != null && datasource.Count > 0
            && datasource[0] != focusedItem;
        this.stripButton_MoveDown!.Enabled = !isFiltered && canMoveRule && datasource != null && datasource.Count > 0
            && datasource[^1] != focusedItem;
        this.stripButton_Apply!.Enabled = datasource != null;
        this.stripButton_Edit!.Enabled = datasource != null && datasource.Count > 0;
        this.stripButton_Delete!.Enabled = datasource != null && datasource.Count > 0;
        this.stripButton_Duplicate!.Enabled = datasource != null && datasource.Count > 0;
    }

    /// <summary>
    /// Space toggles the selected rules together. If all are active they all become inactive;
    /// otherwise the inactive ones are turned on. Example: A on and B off gives allEnabled false,
    /// so only B changes. Only changed rules are sent to the server, and the grid is repainted to
    /// show the new check states.
    /// </summary>
    private void DataGridRules_ProcessCommandKeys(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Space && this.dataGridRules!.SelectedItemsCount > 0)
        {
            var allEnabled = this.dataGridRules.SelectedItems.Cast<IRule>().All(r => r.Active);

            var itemsToChange = this.dataGridRules.SelectedItems.Cast<IRule>().Where(r => r.Active != !allEnabled).ToList();
            foreach (var rule in itemsToChange)
            {
                rule.Active = !allEnabled;
            }

            this.CommunicateRulesWithChangedActivity(itemsToChange);

            this.dataGridRules.Invalidate();
        }
    }

    /// <summary>
    /// Pushes changed active states to the selected server account; in local mode it does nothing.
    /// SetRule runs for each rule in turn on a thread-pool task, continuing past failures and
    /// keeping the last error message to show once. Re-enabling the controls is posted back to the
    /// UI thread.
    /// </summary>
    private void CommunicateRulesWithChangedActivity(IEnumerable<IRule> rules)
    {
        var account = this.stripButtonAccounts!.SelectedAccount;
        if (account != null)
        {
            this.DisableControlsBeforeServerCall();

            var uiContext = SynchronizationContext.Current!;

            this.cancellationTokenSource = new();
            Task.Run(() =>
            {
                var success = true;
                var error = string.Empty;

                foreach (var rule in rules)
                {
                    var result = account.SetRule(rule, this.cancellationTokenSource.Token);
                    if (result.CompletionStatus != CompletionStatus.Complete)
                    {
                        success = false;
                        error = result.Exception?.Message ?? (result.CompletionStatus == CompletionStatus.Cancelled
                            ? global::MailClient.Resources.UI.Forms.Cancelled
                            : global::MailClient.Resources.UI.Forms.UnknownError);
                    }
                }

                if (!success)
                {
                    MessageBox.Show(
                        this,
                        error,
                        global::MailClient.Resources.UI.Forms.CannotSaveRule,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                Marshalling.SafeBeginInvoke(this, () => this.EnableControlsAfterServerCall());
            });
        }
    }

    /// <summary>
    /// Stops any pending server operation before the window goes away, so its callback finds the
    /// form disposed or ends early.
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        if (this.cancellationTokenSource != null)
        {
            this.cancellationTokenSource.Cancel();
        }

        base.OnClosing(e);
    }

    /// <summary>
    /// The last cancellation source is disposed once the window has closed.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
        if (this.cancellationTokenSource != null)
        {
            this.cancellationTokenSource.Dispose();
        }

        base.OnClosed(e);
    }

    #region Search / filter

    /// <summary>
    /// Restores the full list, refocusing the remembered rule, and repaints the top panel so the
    /// search border loses its filter colour.
    /// </summary>
    private void controlSearchTextBox_FilterClear(object? sender, ControlSearchTextBox.FilterClearEventArgs e)
    {
        if (this.unfilteredDataSource != null)
        {
            var selectedRule = this.activeRule;
            this.ReloadRules(this.unfilteredDataSource, selectedRule);
        }

        this.tableLayout_Top!.Invalidate();
    }

    /// <summary>
    /// Filters the loaded rules by the search text. On the first change after a load it builds the
    /// index: each rule maps to its name plus the plain text of its wizard preview. Rules the
    /// composer cannot parse, or that the UI cannot edit, map to empty text but can still match by
    /// name. Matching is a case-insensitive substring test on the name or the indexed text.
    /// Example: "invoice" matches a rule named "Invoices" or one whose preview mentions an invoice.
    /// </summary>
    private void controlSearchTextBox_FilterChanged(object? sender, EventArgs e)
    {
        if (this.controlSearchTextbox!.Text is { } searchText)
        {
            if (this.searchTexts == null && this.unfilteredDataSource != null)
            {
                this.searchTexts = this.unfilteredDataSource.OfType<IRule>().ToDictionary(r => r, r =>
                {
                    //
                    // Extract all text from the rule - name, description and expression.
                    //
                    UIRule rule;
                    try
                    {
                        rule = UIRule.CreateFromComposer(r, Program.ErrorReporterFactory);
                    }
                    catch
                    {
                        return string.Empty;
                    }

                    if (!rule.CanBeEditedInUI)
                    {
                        return string.Empty;
                    }

                    // The builder is borrowed from a cache and returned by GetStringAndRelease
                    // once the preview text is taken.
                    var text = StringBuilderCache.Acquire(16);
                    // Renders the preview without an account purely to obtain readable condition
                    // and action text for searching.
                    wizardRule.BuildRulePreviewHtml(rule, account: null, text);

                    // This is just to extract all meaningful description text.
                    return rule.name + " " + global::MailClient.HtmlConversion.HtmlConversion.MakePlainTextWithoutLinks(StringBuilderCache.GetStringAndRelease(text)).Trim();
                });
            }

            // Stays null when no rules have been loaded yet, and then no filtering happens.
            if (this.searchTexts != null)
            {
                var selectedRule = this.activeRule;
                var filteredItems = new BindableList<IRule>(this.searchTexts
                    .Where(kv => kv.Key.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase)
                        || kv.Value.Contains(searchText, StringComparison.OrdinalIgnoreCase))
                    .Select(kv => kv.Key).ToList());

                // Only the grid is rebound; unfilteredDataSource keeps the full list for
                // FilterClear.
                this.ReloadRules(filteredItems, selectedRule);
            }
        }

        this.tableLayout_Top!.Invalidate();
    }

    /// <summary>
    /// Theme colours changed, so the border pens are rebuilt.
    /// </summary>
    protected override void OnThemeSet()
    {
        base.OnThemeSet();
        this.InitPens();
    }

    /// <summary>
    /// Creates the three border pens from the active theme, disposing any previous pen before
    /// replacing it so repeated theme changes do not accumulate GDI objects.
    /// </summary>
    private void InitPens()
    {
        var theme = ThemeManager.Instance.GetActiveTheme(this);

        this.borderPen?.Dispose();
        this.borderPen = new Pen(theme.UnfocusedInputControlBorder);

        this.borderPenSearch?.Dispose();
        this.borderPenSearch = new Pen(theme.SearchBoxActiveBorderColor);

        this.borderPenFocused?.Dispose();
        this.borderPenFocused = new Pen(theme.FocusedInputControlBorder);
    }

    /// <summary>
    /// Side margins of half the box height leave room for the rounded ends painted around it, with
    /// 15 extra pixels on the right. Example: height 24 gives margins of 12 on the left and 27 on
    /// the right.
    /// </summary>
    private void TableLayout_Top_Layout(object? sender, LayoutEventArgs e)
    {
        this.controlSearchTextbox!.Margin = new Padding(this.controlSearchTextbox.Height / 2, 3, this.controlSearchTextbox.Height / 2 + 15, 3);
    }

    /// <summary>
    /// Paints a pill around the search box: it starts half a box height to the left, is one box
    /// height wider than the box, is capped at the form width minus 2, and uses half the height as
    /// corner size. Example: a box at left 300, width 200 and height 24 gives x 288, width 224 and
    /// corner 12. The border is the search colour while filtered, the focus colour while focused,
    /// and otherwise the unfocused colour.
    /// </summary>
    private void TableLayout_Top_Paint(object? sender, PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

        var bounds = new Rectangle(this.controlSearchTextbox!.Left - this.controlSearchTextbox.Height / 2, this.controlSearchTextbox.Top - 1,
            Math.Min(this.Bounds.Width - 2, this.controlSearchTextbox.Width + this.controlSearchTextbox.Height),
            this.controlSearchTextbox.Height + 1);

        using (Brush brush = new SolidBrush(CommonPaintUtils.BlendedBackColor(this.controlSearchTextbox)))
        {
            e.Graphics.FillRoundRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, bounds.Height / 2);
        }

        Pen penBorder;
        if (UIUtils.DesignMode)
        {
            // The designer has no theme pens, so a stock colour is used there.
            penBorder = Pens.DarkGray;
        }
        else
        {
            penBorder = this.borderPen!;
            if (this.controlSearchTextbox.IsFiltered)
            {
                penBorder = this.borderPenSearch!;
            }
            else if (this.controlSearchTextbox.ContainsFocus)
            {
                penBorder = this.borderPenFocused!;
            }
        }

        e.Graphics.DrawRoundRectangle(penBorder, bounds.X, bounds.Y, bounds.Width, bounds.Height, bounds.Height / 2);
    }

    /// <summary>
    /// Repaints so the border switches to the focus colour, and selects the existing text so typing
    /// replaces it.
    /// </summary>
    private void controlSearchTextBox_Enter(object? sender, EventArgs e)
    {
        this.tableLayout_Top!.Invalidate();
        this.controlSearchTextbox!.SelectAll();
    }

    /// <summary>
    /// Repaints so the border drops the focus colour.
    /// </summary>
    private void controlSearchTextBox_Leave(object? sender, EventArgs e)
    {
        this.tableLayout_Top!.Invalidate();
    }

    /// <summary>
    /// Escape inside the search box clears the filter.
    /// </summary>
    private void controlSearchTextBox_KeyDown(object? sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Escape:
                this.controlSearchTextbox!.IsFiltered = false;
                break;
        }
    }

    #endregion

    #region Drag'n'drop

    /// <summary>
    /// Dragging is allowed only with exactly one rule selected. The rule object itself is the drag
    /// data, with Move as the only effect.
    /// </summary>
    private void dataGridRules_ItemDrag(object? sender, DataGridItemDragEventArgs e)
    {
        var selectedRules = this.dataGridRules!.SelectedItems.OfType<IRule>().ToList();
        if (selectedRules.Count != 1)
        {
            return;
        }

        // Clear draw state
        this.dragDropDelimiterLine = -1;

        this.dataGridRules!.DoDragDrop(selectedRules.First(), DragDropEffects.Move);
    }

    /// <summary>
    /// Accepts the drag only when the data's first format holds an IRule, so foreign data keeps no
    /// effect. DragOver then checks for this exact effect.
    /// </summary>
    private void dataGridRules_DragEnter(object? sender, DragEventArgs e)
    {
        var format = e.Data!.GetFormats()[0];

        if (e.Data.GetData(format) is not IRule)
        {
            return;
        }

        e.Effect = e.AllowedEffect;
    }

    /// <summary>
    /// Tracks the insertion row under the cursor. Outside the rows, a point above the grid maps to
    /// row 0 and anything else maps to RowCount, meaning after the last row. The grid is repainted
    /// only when the row changes.
    /// </summary>
    private void dataGridRules_DragOver(object? sender, DragEventArgs e)
    {
        if (e.Effect != e.AllowedEffect)
        {
            return;
        }

        var mousePoint = this.dataGridRules!.PointToClient(new Point(e.X, e.Y));
        var row = this.dataGridRules.GetRow(mousePoint);
        if (row == -1)
        {
            row = mousePoint.Y < 0 ? 0 : this.dataGridRules.RowCount;
        }

        if (this.dragDropDelimiterLine != row)
        {
            this.dragDropDelimiterLine = row;
            this.dataGridRules.Invalidate();
        }
    }

    /// <summary>
    /// Draws the insertion marker: a line with a small circle at its left end, at the top edge of
    /// the target row, or at the bottom of the last row when the target is RowCount. halfStep is 2
    /// pixels scaled for DPI and step is three times that. At 100% scaling the circle is 6 wide
    /// starting at x 3, and the line runs from x 9 to the right edge.
    /// </summary>
    private void dataGridRules_AfterPaint(object? sender, PaintEventArgs e)
    {
        if (this.dragDropDelimiterLine >= 0)
        {
            int y;
            if (this.dragDropDelimiterLine == this.dataGridRules!.RowCount)
            {
                var previousRowBounds = this.dataGridRules.GetRowBoundaries(this.dragDropDelimiterLine - 1);
                y = previousRowBounds.Bottom - 1;
            }
            else
            {
                var rowBounds = this.dataGridRules.GetRowBoundaries(this.dragDropDelimiterLine);
                y = rowBounds.Y;
            }

            // No marker is drawn when the computed position is above the client area.
            if (y >= 0)
            {
                var state = e.Graphics.SmoothingMode;

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                var halfStep = ScaleUtils.Scale(this, 2);
                var step = halfStep * 3;

                // A line at the very top is pushed down by step minus 1 so neither the line nor
                // the circle is clipped.
                if (y == 0)
                {
                    y += step - 1;
                }

                using (var pen = new Pen(this.ForeColor, halfStep))
                {
                    e.Graphics.DrawLine(pen, (step + (step / 2)), y - (halfStep / 2) - 0.5f, this.DisplayRectangle.Right, y - (halfStep / 2) - 0.5f);
                    e.Graphics.DrawEllipse(pen, new RectangleF(step / 2, y - (step / 2) - (halfStep / 2) - 0.5f, step, step));
                }

                // Restores the previous smoothing mode so later painting is unaffected.
                e.Graphics.SmoothingMode = state;
            }
        }
    }

    /// <summary>
    /// Removes the marker when the drag leaves the grid.
    /// </summary>
    private void dataGridRules_DragLeave(object? sender, EventArgs e)
    {
        this.dragDropDelimiterLine = -1;
        this.dataGridRules!.Invalidate();
    }

    /// <summary>
    /// Turns a drop into repeated one-step priority moves. newRow is the row the rule should end up
    /// above, with RowCount or a point outside the rows meaning the end. Dropping at the rule's own
    /// row or the one below changes nothing. Example: a rule at index 4 dropped at row 1 makes
    /// three MoveUp calls (i = 1, 2, 3); a rule at 1 dropped at 5 makes three MoveDown calls (i =
    /// 5, 4, 3) and ends at index 4.
    /// </summary>
    private void dataGridRules_DragDrop(object? sender, DragEventArgs e)
    {
        this.dragDropDelimiterLine = -1;

        var newRow = this.dataGridRules!.GetRow(this.dataGridRules.PointToClient(new Point(e.X, e.Y)));
        if (newRow < 0)
        {
            newRow = this.dataGridRules.RowCount;
        }

        var rule = e.Data!.GetData(e.Data.GetFormats()[0]) as IRule;
        var ruleToMove = rule.EnsureNotNull();
        // The position comes from the bound list, which under a search filter is the filtered one.
        var originalRow = this.dataGridRules.DataSource!.IndexOf(ruleToMove);

        if (newRow == originalRow + 1 || newRow == originalRow)
        {
            // Nothing to do...
            this.dataGridRules.Invalidate();
            return;
        }

        // Moves run inside the long-operation service, whose token is linked into each step's
        // server call.
        Program.LongOperationService.InitOperation(string.Empty, ct =>
        {
            // Each step waits for the previous move to report completion through this event before
            // starting the next. A local move signals before the wait, and the event stays set, so
            // the wait returns at once.
            using var resetEvent = new AutoResetEvent(false);
            if (originalRow > newRow)
            {
                // Move the item up
                for (int i = newRow; i < originalRow; i++)
                {
                    this.MoveUp((IRule)ruleToMove, ct, () => resetEvent.Set());
                    resetEvent.WaitOne();
                }
            }
            else
            {
                // Move the item down
                for (int i = newRow; i > originalRow + 1; i--)
                {
                    this.MoveDown((IRule)ruleToMove, ct, () => resetEvent.Set());
                    resetEvent.WaitOne();
                }
            }
        });

        // Repaints the grid to remove the insertion marker.
        this.dataGridRules.Invalidate();
    }

    #endregion

    /// <summary>
    /// Flattens an account tree depth-first, yielding every nested child before the parent itself.
    /// Example: binding B with children X and Y yields X, Y, B; a plain account yields only itself.
    /// </summary>
    internal static IEnumerable<IAccount> GetAccounts(IAccount account)
    {
        if (account is IBindingAccount binding)
        {
            foreach (var child in binding.Accounts.SelectMany(a => GetAccounts(a)))
            {
                yield return child;
            }
        }

        yield return account;
    }

    #region Code for designer

    /// <summary>
    /// Also disposes the three border pens, which are not owned by the components container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        if (disposing)
        {
            this.borderPen?.Dispose();
            this.borderPenFocused?.Dispose();
            this.borderPenSearch?.Dispose();
        }

        base.Dispose(disposing);
    }
#pragma warning disable RS0030
    /// <summary>
    /// Designer-style construction: creates the toolbar buttons, grid, waiting overlay and search
    /// box, applies resources and wires their event handlers. The search box is added to the form
    /// here and then moved into the top layout by the constructor. KeyPreview is on so the form's
    /// key handling runs first, and the window position is saved and restored under the
    /// "formRuleManager" settings key.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formRuleManager));
        this.stripButtonAccounts = new ControlToolStripButtonRulesAccounts();
        this.stripButton_Edit = new ControlMainToolStripButton();
        this.stripButton_Delete = new ControlMainToolStripButton();
        this.stripButton_Apply = new ControlMainToolStripButton();
        this.stripButton_Duplicate = new ControlMainToolStripButton();
        this.stripButton_MoveUp = new ControlMainToolStripButton();
        this.stripButton_MoveDown = new ControlMainToolStripButton();
        this.realPosition = new MailClient.RestoreState.RealPosition(this.components);
        this.dataGridRules = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
        this.controlWaiting = new MailClient.Common.UI.Controls.ControlWaiting();
        this.controlSearchTextbox = new MailClient.UI.Controls.TextBox.ControlSearchTextBox();
        this.toolStrip_Center.SuspendLayout();
        this.panel_Content.SuspendLayout();
        this.toolStrip_Left.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.realPosition)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        //
        // stripButton_ActionButton
        //
        resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
        this.stripButton_ActionButton.Click += this.stripButtonNewRule_Click;
        //
        // toolStrip_Center
        //
        this.toolStrip_Center.Controls.Add(this.stripButton_Apply);
        this.toolStrip_Center.Controls.Add(this.stripButton_Edit);
        this.toolStrip_Center.Controls.Add(this.stripButton_Duplicate);
        this.toolStrip_Center.Controls.Add(this.stripButton_Delete);
        this.toolStrip_Center.Controls.Add(this.stripButton_MoveUp);
        this.toolStrip_Center.Controls.Add(this.stripButton_MoveDown);
        this.toolStrip_Center.Items.Add(this.stripButton_Apply);
        this.toolStrip_Center.Items.Add(this.stripButton_Edit);
        this.toolStrip_Center.Items.Add(this.stripButton_Duplicate);
        this.toolStrip_Center.Items.Add(this.stripButton_Delete);
        this.toolStrip_Center.Items.Add(this.stripButton_MoveUp);
        this.toolStrip_Center.Items.Add(this.stripButton_MoveDown);
        this.toolStrip_Center.ItemsWithoutTextPadding = new System.Windows.Forms.Padding(5);
        resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
        //
        // panel_Content
        //
        this.panel_Content.Controls.Add(this.controlWaiting);
        this.panel_Content.Controls.Add(this.dataGridRules);
        resources.ApplyResources(this.panel_Content, "panel_Content");
        //
        // toolStrip_Left
        //
        this.toolStrip_Left.Controls.Add(this.stripButtonAccounts);
        this.toolStrip_Left.Items.Add(this.stripButtonAccounts);
        resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
        this.toolStrip_Left.Controls.SetChildIndex(this.stripButtonAccounts, 0);
        this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_ActionButton, 0);
        //
        // stripButtonAccounts
        //
        this.stripButtonAccounts.AllowImageInvert = false;
        this.stripButtonAccounts.DropDownSplit = false;
        resources.ApplyResources(this.stripButtonAccounts, "stripButtonAccounts");
        this.stripButtonAccounts.Name = "stripButtonAccounts";
        this.stripButtonAccounts.NoAccountImage = null;
        this.stripButtonAccounts.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
        //
        // stripButton_Edit
        //
        resources.ApplyResources(this.stripButton_Edit, "stripButton_Edit");
        this.stripButton_Edit.Name = "stripButton_Edit";
        this.stripButton_Edit.Click += this.stripButtonModifyRule_Click;
        //
        // stripButton_Delete
        //
        resources.ApplyResources(this.stripButton_Delete, "stripButton_Delete");
        this.stripButton_Delete.Name = "stripButton_Delete";
        this.stripButton_Delete.Click += this.stripButtonDelete_Click;
        //
        // stripButton_Apply
        //
        resources.ApplyResources(this.stripButton_Apply, "stripButton_Apply");
        this.stripButton_Apply.Name = "stripButton_Apply";
        this.stripButton_Apply.Click += this.stripButtonApply_Click;
        //
        // stripButton_MoveUp
        //
        resources.ApplyResources(this.stripButton_MoveUp, "stripButton_MoveUp");
        this.stripButton_MoveUp.Name = "stripButton_MoveUp";
        this.stripButton_MoveUp.Style = ButtonDisplayStyle.TextInSeparateLine;
        this.stripButton_MoveUp.Click += this.stripButtonMoveUp_Click;
        //
        // stripButton_Duplicate
        //
        resources.ApplyResources(this.stripButton_Duplicate, "stripButton_Duplicate");
        this.stripButton_Duplicate.Name = "stripButton_Duplicate";
        this.stripButton_Duplicate.Click += this.stripButtonDuplicate_Click;
        //
        // stripButton_MoveDown
        //
        resources.ApplyResources(this.stripButton_MoveDown, "stripButton_MoveDown");
        this.stripButton_MoveDown.Name = "stripButton_MoveDown";
        this.stripButton_MoveDown.Style = ButtonDisplayStyle.TextInSeparateLine;
        this.stripButton_MoveDown.Click += this.stripButtonMoveDown_Click;
        //
        // realPosition
        //
        this.realPosition.Parent = this;
        this.realPosition.SettingsPath = "formRuleManager";
        //
        // dataGridRules
        //
        this.dataGridRules.AllowDrop = true;
        this.dataGridRules.AutomaticallyResizeColumnsToFit = true;
        resources.ApplyResources(this.dataGridRules, "dataGridRules");
        this.dataGridRules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.dataGridRules.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.ByInsert;
        this.dataGridRules.FullRowSelect = true;
        this.dataGridRules.Name = "dataGridRules";
        this.dataGridRules.ProcessCommandKeys += this.DataGridRules_ProcessCommandKeys;
        this.dataGridRules.FocusedIndexChanged += this.dataGridRules_FocusedIndexChanged;
        this.dataGridRules.CellClicked += this.dataGridRules_CellClicked;
        this.dataGridRules.CellDoubleClicked += this.dataGridRules_CellDoubleClicked;
        this.dataGridRules.CellNeedText += this.dataGridRules_CellNeedText;
        //
        // controlWaiting
        //
        resources.ApplyResources(this.controlWaiting, "controlWaiting");
        this.controlWaiting.Name = "controlWaiting";
        this.controlWaiting.ShowInAutomationContentView = false;
        this.controlWaiting.TabStop = false;
        //
        // controlSearchTextbox
        //
        resources.ApplyResources(this.controlSearchTextbox, "controlSearchTextbox");
        this.controlSearchTextbox.Name = "controlSearchTextbox";
        this.controlSearchTextbox.AllowEnterKey = true;
        this.controlSearchTextbox.AllowQuestionMark = false;
        this.controlSearchTextbox.AllowRoundedCorners = false;
        this.controlSearchTextbox.AutoselectSuggestion = false;
        this.controlSearchTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.controlSearchTextbox.DontShowContextMenuIfMouseOutOfPadding = true;
        this.controlSearchTextbox.ResetSearchOnEsc = true;
        this.controlSearchTextbox.StoreHistory = false;
        this.controlSearchTextbox.AllowSuggestions = false;
        this.controlSearchTextbox.SearchedItemType = MailClient.Storage.Application.ItemType.Undefined;
        this.controlSearchTextbox.FilterChanged += this.controlSearchTextBox_FilterChanged;
        this.controlSearchTextbox.FilterClear += this.controlSearchTextBox_FilterClear;
        this.controlSearchTextbox.Enter += this.controlSearchTextBox_Enter;
        this.controlSearchTextbox.KeyDown += this.controlSearchTextBox_KeyDown;
        this.controlSearchTextbox.Leave += this.controlSearchTextBox_Leave;
        //
        // formRuleManager
        //
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.controlSearchTextbox);
        this.DrawHorizontalLine = false;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "formRuleManager";
        this.realPosition.SetRestoreLocation(this, true);
        this.ShowIcon = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Controls.SetChildIndex(this.panel_Content, 0);
        this.Controls.SetChildIndex(this.controlSearchTextbox, 0);
        this.toolStrip_Center.ResumeLayout(false);
        this.toolStrip_Center.PerformLayout();
        this.panel_Content.ResumeLayout(false);
        this.panel_Content.PerformLayout();
        this.toolStrip_Left.ResumeLayout(false);
        this.toolStrip_Left.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.realPosition)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
#pragma warning restore RS0030

    /// <summary>
    /// Designer-created controls. They are declared nullable but assigned in InitializeComponent
    /// before any other use, which is why the code dereferences them with the null-forgiving
    /// operator.
    /// </summary>
    private System.ComponentModel.IContainer? components;
    private ControlToolStripButtonRulesAccounts? stripButtonAccounts;
    private ControlMainToolStripButton? stripButton_Edit;
    private ControlMainToolStripButton? stripButton_Delete;
    private ControlMainToolStripButton? stripButton_Apply;
    private ControlMainToolStripButton? stripButton_Duplicate;
    private ControlMainToolStripButton? stripButton_MoveUp;
    private ControlMainToolStripButton? stripButton_MoveDown;
    private MailClient.RestoreState.RealPosition? realPosition;
    private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid? dataGridRules;
    private MailClient.Common.UI.Controls.ControlWaiting? controlWaiting;
    private MailClient.UI.Controls.TextBox.ControlSearchTextBox? controlSearchTextbox;
    #endregion
}
