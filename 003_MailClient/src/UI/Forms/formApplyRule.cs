/*
 * Lets the user pick rules and mail folders and run those rules once over the messages already
 * stored there. The constructors fill a check-box grid with wrapped rules and remember the
 * starting folders and account, and OnLoad selects an account whose change reloads the rule list,
 * locally or asynchronously from the server. The action button collects the ticked rules and hands
 * them, with the folder list and a folder-path resolver, to the nested job class. A modal progress
 * dialog then runs that job on a background worker. The job first counts messages in every folder,
 * then runs each rule on each message, reporting progress and honouring cancellation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Linq;
using MailClient.Accounts;
using MailClient.Accounts.Rules;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.TaskDialog;
using MailClient.Common.UI.Themes;
using MailClient.Filters.Sieve;
using MailClient.Filters.UserRules;
using MailClient.Mail;
using MailClient.RestoreState;
using Timer = System.Windows.Forms.Timer;
using Message = System.Windows.Forms.Message;
using MailClient.Protocols.ZaltaVex.Settings;
using MailClient.UI.Mail;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.Collections;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage;
using MailClient.Storage.Views;
using MailClient.Accounts.Mail;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// Represents user interface to apply rule.
    /// </summary>
    public class formApplyRule : BorderlessBaseFormWithToolbar
    {
        private MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton stripButton_SelectAll;
        private MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton stripButton_UnselectAll;
        private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonRulesAccounts stripButtonAccounts;
        /// <summary>
        /// Account passed by the caller; OnLoad uses it to choose the initial entry in the accounts
        /// button.
        /// </summary>
        private IAccount defaultAccount;
        /// <summary>
        /// Folders the rules will be run on; shown joined in the read-only text box and replaced
        /// wholesale by the folder picker.
        /// </summary>
        private readonly List<Folder> processedFolders = new List<Folder>();
        /// <summary>
        /// When false, the confirmation prompt before running is skipped even if the user setting
        /// asks for it; the constructor without folders clears it.
        /// </summary>
        private readonly bool askForApply = true;
        private IContainer components;
        private LabelEx labelFolder;
        private ControlTextBox textFolder;
        private ControlCheckBox checkIncludeSubfolders;
        private TableLayoutPanelEx tableLayoutPanel1;
        private ControlButton buttonSelectFolder;
        private ControlDataGrid dataGridRules;
        private ControlWaiting controlWaiting;
        private RestoreState.RealPosition realPosition;

        /// <summary>
        /// Default constructor
        /// </summary>
        private formApplyRule()
        {
            // The designer must create the grid and buttons before the image lists and columns
            // below can be set on them.
            InitializeComponent();
            stripButton_ActionButton.ImageList = MultiResImageResources.PlayOutlined;
            stripButton_SelectAll.ImageList = MultiResImageResources.SelectAll;
            stripButton_UnselectAll.ImageList = MultiResImageResources.UnselectAll;

            // Check column bound to the wrapper's Active flag, at least 24 pixels wide so the box
            // fits; ticking it changes only the wrapper, not the underlying rule.
            DataGridColumn selectColumn = new DataGridColumn("check", string.Empty, Math.Max(24, this.dataGridRules.GetPreferredCheckboxColumnWidth()))
            {
                EditMode = EditModeType.CheckBox,
                DisplayMode = DataGridColumn.DisplayModeType.UsingDrawingFunction,
                HorizontalAlign = HorizontalAlignment.Center,
                ContentHorizontalAlign = HorizontalAlignment.Center,
                ContentVerticalAlign = VerticalAlignment.Center,
                UseFixedWidth = true
            };
            selectColumn.SetBindingCheckBox("Active", null);

            // Read-only column showing the wrapper's Name, which forwards to the rule's name.
            DataGridColumn col = new DataGridColumn(string.Empty, 200) {
                PreferredWidth = 170,
                Binding = "Name",
                Text = Resources.UI.Forms.RuleName,
                EditMode = EditModeType.Disabled
            };

            dataGridRules.BeginUpdate();
            // Clearing first guarantees the grid has exactly these two columns whatever the
            // designer added.
            dataGridRules.Columns.Clear();
            dataGridRules.Columns.Add(selectColumn);
            dataGridRules.Columns.Add(col);
            dataGridRules.EndUpdate();
        }

        /// <summary>
        /// Creates new class instance.
        /// </summary>
        public formApplyRule(IRule ruleToApply, IAccount account, List<IRule> rules)
            : this(null, ruleToApply, account, rules)
        {
            // Runs after the chained constructor has finished, so only this entry point turns the
            // confirmation prompt off.
            this.askForApply = false;
        }

        /// <summary>
        /// Creates new class instance.
        /// </summary>
        public formApplyRule(IEnumerable<Folder> folders, IRule ruleToApply, IAccount account, List<IRule> rules)
            : this()
        {
            // Rules are loaded only outside the designer; when null is passed the grid keeps no
            // data source and OnLoad fetches rules itself.
            if (!UIUtils.DesignMode && rules != null)
            {
                ReloadRules(rules, ruleToApply);
            }

            this.defaultAccount = account;
            // The caller's sequence is copied, so later changes to it do not affect this form, and
            // a null becomes an empty list.
            this.processedFolders = folders == null ? new List<Folder>() : new List<Folder>(folders);
            UpdateFolderText();
        }

        /// <summary>
        /// Chooses where the grid's rules come from: with no account selected, the local user rules
        /// that are Sieve rules; when online, the selected account's server rules; when offline, an
        /// empty list.
        /// </summary>
        private void RefreshRules()
        {
            if (stripButtonAccounts.SelectedAccount == null)
            {
                ReloadRules(Program.MailFilterManager.UserRules.GetRules().OfType<ISieveRule>().Cast<IRule>().ToList(), null);
                return;
            }

            if (Program.AccountManager.IsOnline)
            {
                // While the server request is pending, the waiting overlay is shown and all three
                // toolbar buttons are disabled so nothing is run against a stale list.
                this.controlWaiting.Visible = true;
                this.stripButton_SelectAll.Enabled =
                    this.stripButton_UnselectAll.Enabled =
                    this.stripButton_ActionButton.Enabled = false;

                // The callback may arrive on another thread, so the UI context is captured here
                // and results are posted back to it.
                var uiContext = SynchronizationContext.Current;
                stripButtonAccounts.SelectedAccount.GetRulesAsync((args, rules) =>
                {
                    uiContext.Post(a =>
                    {
                        // The form may have been closed while the request was running; touching
                        // its controls then would fail.
                        if (IsDisposed)
                        {
                            return;
                        }

                        if (args.CompletionStatus == CompletionStatus.Success)
                        {
                            ReloadRules(rules.ToList(), null);
                            controlWaiting.Visible = false;
                            this.stripButton_SelectAll.Enabled =
                                this.stripButton_UnselectAll.Enabled =
                                    this.stripButton_ActionButton.Enabled = true;
                        }
                        else
                            stripButtonAccounts.SelectAccount(null);
                    }, null);
                }, CancellationToken.None);
            }
            else
                ReloadRules(new List<IRule>(), null);
        }

        /// <summary>
        /// Wraps each rule in a grid row object, binds the list, and then tries to focus the
        /// requested rule; if that rule is absent or not given, the first row is selected when any
        /// exist.
        /// </summary>
        private void ReloadRules(IList<IRule> rules, IRule selectedRule)
        {
            var uiRules = rules.Select(r=>new UIRule(r)).ToList();
            // Begin and end of update bracket the rebinding and selection so the grid redraws
            // once.
            this.dataGridRules.BeginUpdate();
            this.dataGridRules.SetDataSource<UIRule>(new BindableList<UIRule>(uiRules));

            if (selectedRule != null)
            {
                this.dataGridRules.FocusedItem = uiRules.FirstOrDefault(r => r.Rule == selectedRule);
                // FirstOrDefault yields null when the rule is not in the list; the index check
                // keeps a selection from being set to a missing row.
                if (this.dataGridRules.FocusedIndex >= 0)
                    this.dataGridRules.SelectedIndices = new [] { this.dataGridRules.FocusedIndex };
            }

            if (this.dataGridRules.FocusedIndex < 0 && this.dataGridRules.ItemsCount > 0)
            {
                this.dataGridRules.SelectFirst();
            }
            this.dataGridRules.EnsureVisible();
            this.dataGridRules.EndUpdate();
        }

        /// <summary>
        /// Builds a semicolon-separated list of folder display names, e.g. folders Inbox and Sent
        /// give "Inbox;Sent"; an empty list gives an empty text.
        /// </summary>
        private void UpdateFolderText()
        {
            StringBuilder folderPaths = new StringBuilder();
            foreach (Folder f in this.processedFolders)
            {
                folderPaths.AppendFormat("{0};", f.DisplayName);
            }
            // Each name is followed by ";" so the last trailing separator is stripped.
            if (folderPaths.Length > 0)
                folderPaths.Remove(folderPaths.Length - 1, 1);

            this.textFolder.Text = folderPaths.ToString();
        }

        private void btSelectFolder_Click(object sender, EventArgs e)
        {
            // Opens a check-box picker limited to mail folders, where whole account roots may also
            // be ticked.
            using (var dlg = new formSelectFolder(new formSelectFolder.FormSelectFolderOptions()
                                                      {
                                                          FolderType = FolderType.Mail,
                                                          Checkboxes = true,
                                                          DefaultTypeOnly = true,
                                                          AllowRootAccountSelection = true
                                                      }))
            {
                // The current folders are copied in as the initial ticks so the picker starts from
                // the existing choice.
                List<Folder> selection = new List<Folder>();
                foreach (Folder f in this.processedFolders)
                    selection.Add(f);

                dlg.SelectedFolders = selection;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.processedFolders.Clear();
                    foreach (var folder in dlg.SelectedFolders)
                    {
                        // Only entries whose type has a MailTypes bit are kept, so anything else
                        // ticked in the picker is dropped.
                        if ((folder.Type & FolderType.MailTypes) != 0)
                            this.processedFolders.Add(folder);
                    }

                    UpdateFolderText();
                }
            }
        }

        /// <summary>
        /// Runs only the rules ticked in the grid; it stops with a message when no folder or no
        /// rule is chosen, and folders are checked first.
        /// </summary>
        private void stripButton_Action_Click(object sender, EventArgs e)
        {
            List<IRule> rules = this.dataGridRules.DataSource.OfType<UIRule>().Where(r=>r.Active).Select(u=>u.Rule).ToList();
            if (this.processedFolders.Count == 0)
            {
                Common.UI.MessageBox.Show(this, Resources.UI.Forms.NoFoldersWereSelected, Resources.UI.Forms.CannotRunRule);
                return;
            }
            
            if (rules.Count == 0)
            {
                Common.UI.MessageBox.Show(this, Resources.UI.Forms.NoRuleWasSelected, Resources.UI.Forms.CannotRunRule);
                return;
            }

            // Confirmation is asked only when both this form and the user setting allow it.
            if (this.askForApply && Program.Settings.AskBeforeApplyingRule)
            {
                TaskDialog taskDialog = new TaskDialog
                {
                    WindowTitle = Resources.UI.Forms.ExecuteRule,
                    Content = Resources.UI.Forms.DoYouReallyWishToExecute,
                    CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No,
                    DefaultButton = (int)TaskDialogResult.Yes,
                    VerificationFlagChecked = false,
                    VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
                    MainIcon = MessageBoxIcon.Question
                };
               
                // Any answer other than Yes cancels the run, and in that case the "don't ask
                // again" box is not saved.
                if (taskDialog.Show(this.Owner) != (int)TaskDialogResult.Yes)
                return;
               
                // The setting is turned off only when the user ticked the verification box and
                // answered Yes.
                Program.Settings.AskBeforeApplyingRule = !taskDialog.VerificationFlagChecked;
            }

            // The job takes GetFolder as its resolver, so folder paths named by rules are looked
            // up relative to the account selected at this moment.
            var job = new RuleJob(GetFolder, this.processedFolders, stripButtonAccounts.SelectedAccount, rules, this.checkIncludeSubfolders.Checked);
            // ShowDialog blocks until the progress dialog, which drives JobWorker, has finished or
            // been cancelled.
            using (formProgress progress = new formProgress(job.Name, job.JobWorker, false))
            {
                progress.ShowDialog(Owner);
            }
        }

        private void stripButton_SelectAll_Click(object sender, EventArgs e)
        {
            if (this.dataGridRules.DataSource == null)
                return;

            // Every row is a UIRule wrapper because ReloadRules binds only that type.
            foreach (object obj in this.dataGridRules.DataSource)
            {
                UIRule item = (UIRule)obj;
                item.Active = true;
            }
            // Repaints the grid so the changed check boxes become visible.
            this.dataGridRules.Invalidate();
        }

        private void stripButton_UnselectAll_Click(object sender, EventArgs e)
        {
            if (this.dataGridRules.DataSource == null)
                return;

            foreach (object obj in this.dataGridRules.DataSource)
            {
                UIRule item = (UIRule)obj;
                item.Active = false;
            }
            this.dataGridRules.Invalidate();
        }

        /// <summary>
        /// Resolves a folder path named by a rule; for a ZaltaVex settings account the account's
        /// folder prefix is put in front of the path, otherwise the path is looked up as given.
        /// </summary>
        private Folder GetFolder(string folderPath)
        {
            var settingsAccount = stripButtonAccounts.SelectedAccount as ZaltaVexSettingsAccount;
            if (settingsAccount != null)
                return Program.AccountManager.GetFolder(MailClient.Filters.UserRules.UIRule.GetFolderAccountPrefix(settingsAccount) + folderPath);

            return Program.AccountManager.GetFolder(folderPath);
        }

        /// <summary>
        /// Runs a list of rules over messages in folders and, optionally, their subfolders, on a
        /// background worker, keeping a running processed-versus-total count for progress.
        /// </summary>
        private class RuleJob
        {
            private readonly IEnumerable<Folder> folders;
            private readonly IServerRulesAccount account;
            private readonly List<IRule> rules;
            private readonly bool includeSubfolders;
            /// <summary>
            /// Counters shared between the counting pass and the processing pass; they live on the
            /// instance, so each job object is meant for a single run.
            /// </summary>
            private int processedMessages;
            private int totalMessages;
            private readonly System.Globalization.CultureInfo uiCulture;
            private readonly Func<string, Folder> getFolder;

            public RuleJob(Func<string, Folder> getFolder, IEnumerable<Folder> folders, IServerRulesAccount account, IEnumerable<IRule> rules, bool includeSubfolders)
            {
                this.getFolder = getFolder;
                this.folders = folders;
                this.account = account;
                // Copies the rules so later changes to the caller's list do not reach the running
                // job.
                this.rules = new List<IRule>(rules);
                this.includeSubfolders = includeSubfolders;
                // Captured on the creating UI thread so the worker thread can use the same
                // language for resource strings.
                this.uiCulture = System.Globalization.CultureInfo.CurrentUICulture;
            }

            public void JobWorker(IWin32Window owner, BackgroundWorker worker, DoWorkEventArgs e, CancellationToken cancellationToken)
            {
                // Without this, progress texts built on the worker thread could come out in the
                // thread's default language.
                System.Threading.Thread.CurrentThread.CurrentUICulture = uiCulture; 
                // First pass totals the messages so progress percentages can be computed;
                // cancelling here ends the job before any rule is run.
                foreach (var folder in this.folders)
                {
                    this.totalMessages += GetItemsCount(worker, folder, this.includeSubfolders);
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Second pass runs the rules; each top-level folder is handled in full, including
                // subfolders, before the cancel flag is checked again.
                foreach (var folder in this.folders)
                {
                    ProcessFolder(worker, this.account, folder, this.rules, this.includeSubfolders);
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                worker.ReportProgress(100, Resources.UI.Forms.Completed);
            }

            /// <summary>
            /// Runs every rule on every message of one folder, in received-date order, then
            /// recurses into subfolders when asked to.
            /// </summary>
            private void ProcessFolder(BackgroundWorker worker, IServerRulesAccount account, Folder folder, List<IRule> rules, bool includeSubfolders)
            {
                if ((folder.Type & FolderType.MailItems) != 0)
                {
                    IList<MailItem> items;

                    // The view is read into a list and disposed before processing, so deleting
                    // messages below does not change the list being enumerated.
                    using (var view =
                        folder.CreateMailView(DiscardingUIDispatcher.Instance, CancellationToken.None, ViewModifiers.Default,
                                              new[] {MailSort.ReceivedDate}))
                    {
                        items = view.ToList();
                    }

                    // Folders with QueryTextAndFolders set are skipped by GetItemsCount, so their
                    // items are added to the total only now, once the view has been read.
                    if (folder.QueryTextAndFolders != null)
                        this.totalMessages += items.Count;

                    foreach (MailItem mailItem in items)
                    {
                        // Holds the first non-None action any rule returns for this message; later
                        // rules cannot override it.
                        MailAction action = MailAction.None;
                        // Passed by reference so a rule can change which folder later rules see
                        // the message in.
                        var currentFolder = folder;
                        foreach (IRule irule in rules)
                        {
                            string prefix = null;
                            string suffix = null;
                            ISieveRule rule = irule as ISieveRule;
                        
                            // Rules that are not Sieve rules are converted: rules that cannot be
                            // edited in the UI, or whose conversion throws, are skipped for this
                            // message.
                            if (rule == null)
                            {
                                try
                                {
                                    // This is the filters' UIRule type, not the nested grid
                                    // wrapper of the same name.
                                    var uiRule = MailClient.Filters.UserRules.UIRule.CreateFromComposer(irule, Program.ErrorReporterFactory);
                                    if (!uiRule.CanBeEditedInUI)
                                        continue;

                                    rule = new ZaltaVexSieveServerRule(account, uiRule.ToSieve(SieveConversionOptions.ServerSide));
                                }
                                catch { continue; }
                            }

                            MailItem newMailItem;
                            var result = RuleManager.ExecuteSieveRule(rule, mailItem, this.getFolder, out newMailItem, out List<ISieveAction> newActions, ref currentFolder);

                            // If a rule returns several prefix or suffix subject changes, the last
                            // of each kind wins.
                            foreach (ISieveAction action2 in newActions)
                            {
                                var changeSubjectAction = action2 as ChangeSubjectAction;
                                if (changeSubjectAction != null)
                                {
                                    if (changeSubjectAction.Change == SubjectChangeType.Prefix)
                                    {
                                        prefix = changeSubjectAction.Text;
                                    }
                                    else if (changeSubjectAction.Change == SubjectChangeType.Suffix)
                                    {
                                        suffix = changeSubjectAction.Text;
                                    }
                                }
                            }

                            if (prefix != null || suffix != null)
                            {
                                // Prefix and suffix are applied around the message's current
                                // subject, e.g. prefix "[X] " on "Hi" gives "[X] Hi"; the change
                                // is started without waiting for it.
                                string newSubject = prefix + mailItem.Subject + suffix;
                                BaseCommonOperations.ChangeSubjectAsync(mailItem, newSubject, CancellationToken.None);
                            }

                            // An error is shown to the user and ends processing of this folder and
                            // its subfolders; the caller moves on to the next top-level folder.
                            if (result.Exception != null)
                            {
                                Common.UI.MessageBox.Show(result.Exception.Message, Resources.UI.Forms.ErrorTitle);
                                return;
                            }
                            if (action == MailAction.None && result.Action != MailAction.None)
                                action = result.Action;

                            // A rule that asks to stop processing keeps the remaining rules from
                            // running on this message.
                            if (result.TerminateProcessing)
                                break;
                        }

                        // Delete is the only action carried out here; any other action reported by
                        // the rules causes no change at this point.
                        switch (action)
                        {
                            case MailAction.Delete:
                                mailItem.Folder.MailItems.Remove(mailItem);
                                break;
                        }

                        this.processedMessages++;
                        // Progress is reported every tenth message and at the end; e.g. with 25
                        // messages it fires at 10, 20 and 25, giving 40, 80 and 100 percent.
                        if (this.processedMessages % 10 == 0 || this.processedMessages >= this.totalMessages)
                        {
                            string msg = String.Format(Resources.UI.Forms.ProcessingItemsInFolder, folder.DisplayName, this.processedMessages, this.totalMessages);
                            // Math.Min keeps the percentage at or below 100 when more messages are
                            // processed than were counted.
                            var progress = Math.Min((this.processedMessages * 100) / this.totalMessages, 100);
                            worker.ReportProgress(progress, msg);
                        }

                        if (worker.CancellationPending)
                            return;
                    }
                }

                // Subfolders are processed even when this folder itself holds no mail items.
                if (includeSubfolders)
                {
                    foreach (Folder childFolder in folder.Subfolders)
                    {
                        ProcessFolder(worker, account, childFolder, rules, includeSubfolders);
                        if (worker.CancellationPending)
                            return;
                    }
                }
            }

            /// <summary>
            /// Sums MailItems.Count over this folder and, when asked, all descendants, leaving out
            /// folders without the MailItems type bit and those with QueryTextAndFolders set; on
            /// cancellation it returns the partial sum.
            /// </summary>
            private int GetItemsCount(BackgroundWorker worker, Folder folder, bool includeSubfolders)
            {
                int totalMessages = 0;
                if ((folder.Type & FolderType.MailItems) != 0 && folder.QueryTextAndFolders == null)
                    totalMessages += folder.MailItems.Count;

                if (includeSubfolders)
                {
                    foreach (Folder childFolder in folder.Subfolders)
                    {
                        if (worker.CancellationPending)
                            return totalMessages;

                        totalMessages += GetItemsCount(worker, childFolder, includeSubfolders);
                    }
                }

                return totalMessages;
            }

            public string Name
            {
                get { return Resources.UI.Forms.ApplyingRuleToFolderS; }
            }
        }

        /// <summary>
        /// Grid row for a rule: Active starts as the rule's own flag but is changed only here, so
        /// ticking rows never alters the rule itself.
        /// </summary>
        private class UIRule
        {
            public IRule Rule { get; private set; }
            public string Name { get { return Rule.Name; } }
            public bool Active { get; set; }

            public UIRule(IRule rule)
            {
                this.Rule = rule;
                this.Active = rule.Active;
            }
        }

        private void stripButtonAccounts_AccountChanged(object sender, EventArgs e)
        {
            // Any change of account replaces the grid's rules with those of the new selection.
            RefreshRules();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // No account, or the fallback mail account, means local rules; otherwise the first
            // server-rules account bound to the same mail account is chosen, and if none exists
            // the selection is left untouched.
            if (this.defaultAccount == null || this.defaultAccount == MailClient.Program.AccountManager.FallbackMailAccount)
            {
                this.stripButtonAccounts.SelectAccount(null);                
            }
            else if(this.defaultAccount != null)
            {
                var mailAccount = this.defaultAccount.GetBindingAccount<MailAccount>();
                var serverRulesAccount = mailAccount?.Accounts.OfType<IServerRulesAccount>().FirstOrDefault();
                if (serverRulesAccount != null)
                {
                    this.stripButtonAccounts.SelectAccount(serverRulesAccount);
                }
            }

            // The handler is attached only after the initial selection, so selecting an account
            // above does not trigger a reload through the event.
            this.stripButtonAccounts.AccountChanged += stripButtonAccounts_AccountChanged;

            // With a single entry in the drop-down, the button also shows its text.
            if (this.stripButtonAccounts.DropDown.EnsureNotNull().Items.Count == 1)
            {
                this.stripButtonAccounts.Visibility = ToolStripItemVisibility.ImageAndText;
            }

            // Rules handed in by the constructor are kept; only a form created without rules loads
            // them here.
            if (this.dataGridRules.DataSource == null)
            {
                RefreshRules();
            }
        }

        /// <inheritdoc/>
        protected override void setTheme(IColorTheme theme)
        {
            base.setTheme(theme);
            // The waiting overlay takes the grid's background colour, so it blends in over the
            // grid after a theme change.
            this.controlWaiting.BackColor = this.dataGridRules.BackColor;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);
            // Escape with no modifier keys closes the form; any other key goes on to the base
            // handling.
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container made by InitializeComponent, which includes the
            // position-restoring component.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formApplyRule));
            this.stripButton_SelectAll = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
            this.stripButton_UnselectAll = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
            this.labelFolder = new LabelEx();
            this.textFolder = new ControlTextBox();
            this.checkIncludeSubfolders = new ControlCheckBox();
            this.tableLayoutPanel1 = new TableLayoutPanelEx();
            this.buttonSelectFolder = new ControlButton();
            this.dataGridRules = new ControlDataGrid();
            this.stripButtonAccounts = new UI.Controls.ToolStripButtons.ControlToolStripButtonRulesAccounts();
            this.controlWaiting = new ControlWaiting();
            this.realPosition = new RestoreState.RealPosition(this.components);
            this.toolStrip_Center.SuspendLayout();
            this.panel_Content.SuspendLayout();
            this.toolStrip_Left.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((ISupportInitialize)(this.realPosition)).BeginInit();
            this.SuspendLayout();
            // 
            // stripButton_ActionButton
            // 
            resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
            this.stripButton_ActionButton.Click += new System.EventHandler(this.stripButton_Action_Click);
            // 
            // toolStrip_Center
            // 
            this.toolStrip_Center.Controls.Add(this.stripButton_SelectAll);
            this.toolStrip_Center.Controls.Add(this.stripButton_UnselectAll);
            this.toolStrip_Center.Items.Add(this.stripButton_SelectAll);
            this.toolStrip_Center.Items.Add(this.stripButton_UnselectAll);
            this.toolStrip_Center.ItemsWithoutTextPadding = new Padding(5);
            resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
            // 
            // panel_Content
            // 
            resources.ApplyResources(this.panel_Content, "panel_Content");
            this.panel_Content.Controls.Add(this.controlWaiting);
            this.panel_Content.Controls.Add(this.tableLayoutPanel1);
            // 
            // toolStrip_Left
            // 
            this.toolStrip_Left.Controls.Add(this.stripButtonAccounts);
            this.toolStrip_Left.Items.Add(this.stripButtonAccounts);
            resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
            this.toolStrip_Left.Controls.SetChildIndex(this.stripButtonAccounts, 0);
            this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_ActionButton, 0);
            // 
            // stripButton_SelectAll
            // 
            resources.ApplyResources(this.stripButton_SelectAll, "stripButton_SelectAll");
            this.stripButton_SelectAll.Name = "stripButton_SelectAll";
            this.stripButton_SelectAll.Click += new System.EventHandler(this.stripButton_SelectAll_Click);
            // 
            // stripButton_UnselectAll
            // 
            resources.ApplyResources(this.stripButton_UnselectAll, "stripButton_UnselectAll");
            this.stripButton_UnselectAll.Name = "stripButton_UnselectAll";
            this.stripButton_UnselectAll.Click += new System.EventHandler(this.stripButton_UnselectAll_Click);
            //
            // labelFolder
            //
            resources.ApplyResources(this.labelFolder, "labelFolder");
            this.labelFolder.Name = "labelFolder";
            //
            // textFolder
            //
            resources.ApplyResources(this.textFolder, "textFolder");
            this.textFolder.Name = "textFolder";
            this.textFolder.ReadOnly = true;
            //
            // checkIncludeSubfolders
            //
            resources.ApplyResources(this.checkIncludeSubfolders, "checkIncludeSubfolders");
            this.checkIncludeSubfolders.Name = "checkIncludeSubfolders";
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelFolder, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textFolder, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonSelectFolder, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkIncludeSubfolders, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.dataGridRules, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // buttonSelectFolder
            //
            resources.ApplyResources(this.buttonSelectFolder, "buttonSelectFolder");
            this.buttonSelectFolder.Name = "buttonSelectFolder";
            this.buttonSelectFolder.Click += new EventHandler(this.btSelectFolder_Click);
            //
            // dataGridRules
            //
            this.dataGridRules.AutomaticallyResizeColumnsToFit = true;
            this.dataGridRules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.dataGridRules, 3);
            resources.ApplyResources(this.dataGridRules, "dataGridRules");
            this.dataGridRules.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.ImmediateOnChange;
            this.dataGridRules.FullRowSelect = true;
            this.dataGridRules.Name = "dataGridRules";
            // 
            // stripButtonAccounts
            // 
            this.stripButtonAccounts.AllowImageInvert = false;
            resources.ApplyResources(this.stripButtonAccounts, "stripButtonAccounts");
            this.stripButtonAccounts.Name = "stripButtonAccounts";
            this.stripButtonAccounts.NoAccountImage = null;
            // 
            // controlWaiting
            // 
            resources.ApplyResources(this.controlWaiting, "controlWaiting");
            this.controlWaiting.Name = "controlWaiting";
            this.controlWaiting.ShowInAutomationContentView = false;
            this.controlWaiting.TabStop = false;
            // 
            // realPosition
            // 
            this.realPosition.Parent = this;
            this.realPosition.SettingsPath = "formApplyRuleManager";
            // 
            // formApplyRule
            // 
            resources.ApplyResources(this, "$this");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formApplyRule";
            this.realPosition.SetRestoreLocation(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolStrip_Center.ResumeLayout(false);
            this.toolStrip_Center.PerformLayout();
            this.panel_Content.ResumeLayout(false);
            this.panel_Content.PerformLayout();
            this.toolStrip_Left.ResumeLayout(false);
            this.toolStrip_Left.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.realPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
