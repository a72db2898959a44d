/*
 * Builds one ControlAccountTesterItem for each testable configuration in an account configuration
 * tree and runs and cancels their tests together. Setting Source subscribes to its AccountChanged
 * event; the items are built only while Active is true, otherwise refreshNeeded defers the load
 * until activation. Each item reports state changes back, which recompute AllOk and the Analyze
 * button state, and reports fixes, which are written back to the source with reloads suppressed.
 * GetTestCredentials can be called with a cancellation token and shows a login dialog. For some
 * configurations it first hands out remembered credentials without the dialog.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Mail;
using MailClient.UI.Forms;
using MailClient.UI.Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace MailClient.UI.Controls
{
    /// <summary>
    /// Control for testing account parameters (servers, authentication...).
    /// </summary>
    public class ControlAccountTester : UserControl
    {
        /// <summary>
        /// Holds the items in the order loadRecursively found them; UnloadAccount empties it.
        /// </summary>
        private readonly List<ControlAccountTesterItem> testers;
        /// <summary>
        /// Serializes access to credentialsReturnedTo between GetTestCredentials and UnloadAccount.
        /// </summary>
        private readonly object credentialsReturnedToLock = new object();
        private MailAddress address;
        private IAccountConfigurationSource source;
        private IAccountConfiguration accountConfiguration;
        /// <summary>
        /// Set when a load was skipped or discarded while inactive; consumed when Active turns
        /// true.
        /// </summary>
        private bool refreshNeeded;
        private bool active;
        /// <summary>
        /// True only while a fixed configuration is being applied to the source, so the
        /// AccountChanged event that this may raise does not reload the items.
        /// </summary>
        private bool updating;
        private bool allOk;
        /// <summary>
        /// Used as a set of configurations (values are always null); created on first use and reset
        /// to null on unload.
        /// </summary>
        private Dictionary<IAccountConfiguration, object> credentialsReturnedTo;
        /// <summary>
        /// Remembered credentials shared by the configurations of a bindable account; null means
        /// none are remembered.
        /// </summary>
        private string username;
        private string password = string.Empty;
        private bool savePassword = false;
        private bool autostart = true;
        private System.ComponentModel.IContainer components;
        private FlowLayoutPanelEx flowButtons;
        private ControlButton buttonAnalyze;

        /// <summary>
        /// Fired when the <see cref="AllOk"/> value changes.
        /// </summary>
        public event EventHandler<EventArgs> AllOkChanged;

        /// <summary>
        /// Gets or sets configuration fixed success message.
        /// </summary>
        public string ConfigurationFixedSuccessMessage { private get; set; }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ControlAccountTester() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="source">The account configuration source. Pass null if you set the Source later.</param>
        public ControlAccountTester(IAccountConfigurationSource source)
        {
            InitializeComponent();
            this.testers = new List<ControlAccountTesterItem>();
            this.Source = source;
            this.updating = false;
            this.allOk = false;
            this.UpdateButtonAnalyzeEnabled();
        }

        /// <summary>
        /// Gets or sets the configuration source to check. 
        /// If configuration of the source changes, the test is restarted.
        /// </summary>
        public IAccountConfigurationSource Source
        {
            get
            {
                return source;
            }
            set
            {
                // The old source is detached, its tests cancelled and its items removed before the
                // new source is stored.
                if (Source != value)
                {
                    if (Source != null)
                    {
                        Source.AccountChanged -= accountSource_AccountChanged;
                        Cancel();
                        UnloadAccount();
                    }

                    source = value;

                    if (Source != null)
                    {
                        Source.AccountChanged += accountSource_AccountChanged;

                        // Items are built only while active; otherwise the load waits for
                        // activation.
                        if (Active)
                        {
                            LoadAccount(Source.AccountConfiguration);
                            if (Enabled && Autostart)
                            {
                                StartTest();
                            }
                        }
                        else
                        {
                            refreshNeeded = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets if the testing should start automatically.
        /// </summary>
        [DefaultValue(true)]
        public bool Autostart
        {
            get
            {
                return autostart;
            }
            set
            {
                // Turning Autostart on starts the tests at once; if no items are loaded the call
                // does nothing.
                if (autostart != value)
                {
                    autostart = value;
                    if (Autostart)
                    {
                        StartTest();
                    }
                    else
                    {
                        this.UpdateButtonAnalyzeEnabled();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets if the testing is active.
        /// </summary>
        [DefaultValue(false)]
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                if (Active != value)
                {
                    // The field is set before reloading so that the code reacting to it sees the
                    // new state.
                    active = value;
                    if (active)
                    {
                        if (refreshNeeded)
                        {
                            refreshNeeded = false;
                            ReloadAccount(source.AccountConfiguration);
                        }

                        if (Enabled && Autostart)
                        {
                            StartTest();
                        }
                    }
                    else
                    {
                        // Deactivation discards all items and marks that they must be rebuilt on
                        // the next activation.
                        refreshNeeded = true;
                        UnloadAccount();
                    }
                }
            }
        }

        /// <summary>
        /// Returns if every tester passed.
        /// </summary>
        public bool AllOk
        {
            get
            {
                return allOk;
            }
            private set
            {
                // The event fires only on a real change of the value.
                if (allOk != value)
                {
                    allOk = value;
                    OnAllOkChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Returns whether this tester holds any testable configuration.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return testers.Count == 0;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The manual Analyze button is shown only when tests do not start by themselves; this
            // is checked once, at load.
            buttonAnalyze.Visible = !Autostart;
        }

        /// <summary>
        /// Raises the <see cref="AllOkChanged"/> event.
        /// Can be overriden in this control childs instead of handling the event.
        /// </summary>
        protected virtual void OnAllOkChanged(EventArgs e)
        {
            if (AllOkChanged != null)
            {
                AllOkChanged(this, e);
            }
        }

        private void UpdateAllOk()
        {
            // Ok and Disabled both count as passing, and an empty list yields true. For example,
            // states Ok and Disabled give true, while Ok and Running stop at the second item and
            // give false.
            bool allOk = true;
            foreach (ControlAccountTesterItem item in testers)
            {
                if (item.State != ControlAccountTesterItem.TesterItemState.Ok && item.State != ControlAccountTesterItem.TesterItemState.Disabled)
                {
                    allOk = false;
                    break;
                }
            }
            AllOk = allOk;
        }


        /// <summary>
        /// Gets an username and a password to test with.
        /// </summary>
        /// <param name="accountConfiguration">The account configuration for which to get credentials.</param>
        /// <param name="token">Cancellation token.</param>
        /// <param name="username">Remembered username, gets overwritten.</param>
        /// <param name="password">Remembered password, gets overwritten.</param>
        /// <param name="savePassword">Value indicating whether the password should be saved.</param>
        /// <returns></returns>
        internal bool GetTestCredentials(IAccountConfiguration accountConfiguration, CancellationToken token, ref string username, ref string password, ref bool savePassword)
        {
            // These are local copies because ref parameters cannot be captured by the lambda
            // below.
            string username_ = username;
            string password_ = password;
            bool savePassword_ = savePassword;

            bool result = false;

            // A cancelled request returns false without touching the caller's values.
            if (token.IsCancellationRequested)
            {
                return false;
            }

            bool bindable = false;
            // Only bindable configurations whose credentials model is DifferentUsernamePerAccount
            // take part in the shared credential bookkeeping.
            if (accountConfiguration is IBindableAccountConfiguration bindableAccountConfig && bindableAccountConfig.AccountCredentialsModel == CredentialsModelTypes.DifferentUsernamePerAccount)
            {
                bindable = true;
                lock (credentialsReturnedToLock)
                {
                    if (credentialsReturnedTo == null)
                    {
                        credentialsReturnedTo = new Dictionary<IAccountConfiguration, object>();
                    }
                    // The first request from a configuration since the set was last reset gets the
                    // remembered credentials without a dialog, or false when none are remembered.
                    if (!credentialsReturnedTo.ContainsKey(bindableAccountConfig))
                    {
                        credentialsReturnedTo.Add(bindableAccountConfig, null);
                        if (this.username != null)
                        {
                            username = this.username;
                            password = this.password;
                            savePassword = this.savePassword;
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // A repeated request from the same configuration resets the set to just
                        // this configuration and falls through to the login dialog.
                        credentialsReturnedTo.Clear();
                        credentialsReturnedTo.Add(bindableAccountConfig, null);
                    }
                }
            }

            // The dialog is run through Marshalling.SafeInvoke on this control and owned by the
            // parent form. An empty account name is replaced by the generic new-account title.
            Marshalling.SafeInvoke(this, () =>
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                using (formLogin form = new formLogin(string.IsNullOrEmpty(accountConfiguration.AccountName) ? Resources.UI.Controls_base.NewAccount : accountConfiguration.AccountName, null))
                {
                    form.UserName = username_;
                    form.Password = password_;
                    form.SavePassword = savePassword_;
                    if (form.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        username_ = form.UserName;
                        password_ = form.Password;
                        savePassword_ = form.SavePassword;

                        result = true;
                    }
                }
            });

            // A cancellation that arrives while the dialog is open discards its result, even when
            // it was confirmed.
            if (token.IsCancellationRequested)
            {
                return false;
            }

            if (bindable)
            {
                if (result)
                {
                    this.username = username_;
                    this.password = password_;
                    this.savePassword = savePassword_;
                }
                else
                {
                    // A dismissed dialog forgets the remembered credentials, so later first
                    // requests return false.
                    this.username = null;
                }
            }
            // The caller's ref values change only on success and keep their input values
            // otherwise.
            if (result)
            {
                username = username_;
                password = password_;
                savePassword = savePassword_;
            }

            return result;
        }

        private void accountSource_AccountChanged(object sender, EventArgs e)
        {
            // Change events raised by this control's own ApplyChanges call are ignored.
            if (!updating)
            {
                if (Active)
                {
                    ReloadAccount(source.AccountConfiguration);
                    if (Enabled && Autostart)
                    {
                        StartTest();
                    }
                }
                else
                {
                    // While inactive, running tests are stopped and the reload is deferred to
                    // activation.
                    Cancel();
                    refreshNeeded = true;
                }
            }
        }

        /// <summary>
        /// Unloads the old account and
        /// loads a new account.
        /// </summary>
        public void ReloadAccount(IAccountConfiguration accountConfiguration)
        {
            UnloadAccount();
            LoadAccount(accountConfiguration);
        }

        /// <summary>
        /// Unloads current account.
        /// </summary>
        protected void UnloadAccount()
        {
            lock (credentialsReturnedToLock)
            {
                credentialsReturnedTo = null;
            }
            // The configuration is cleared before the items are disposed, so a later fix event has
            // no configuration to apply.
            accountConfiguration = null;

            // Each item is cancelled, unsubscribed, removed from the control and disposed before
            // the list is cleared.
            foreach (ControlAccountTesterItem testerItem in testers)
            {
                testerItem.Cancel();
                testerItem.ConfigurationFixed -= testerItem_ConfigurationFixed;
                testerItem.StateChanged -= testerItem_StateChanged;
                Controls.Remove(testerItem);
                testerItem.Dispose();
            }

            testers.Clear();
            UpdateButtonAnalyzeEnabled();
        }

        /// <summary>
        /// Loads an account and does the tests of added configurations.
        /// </summary>
        /// <param name="accountConfiguration">The account configuration to load.</param>
        protected void LoadAccount(IAccountConfiguration accountConfiguration)
        {
            this.accountConfiguration = accountConfiguration;

            MailAccountConfiguration configuration = accountConfiguration as MailAccountConfiguration;
            address = configuration?.EmailAddress;

            loadRecursively(null, accountConfiguration);

            // Items are added last to first; with top docking this places the first found item at
            // the top.
            for (int i = testers.Count - 1; i >= 0; i--)
            {
                Controls.Add(testers[i]);
                setTheme(testers[i]);
            }

            Invalidate();

            // Recomputing here also fires AllOkChanged when a new set of items changes the result.
            UpdateAllOk();
            UpdateButtonAnalyzeEnabled();
        }

        private void setTheme(Control ctrl)
        {
            // The theme is applied to the control and then, depth first, to every nested child.
            ThemeSetter.SetThemeForControl(ctrl);

            foreach (Control control in ctrl.Controls)
            {
                setTheme(control);
            }
        }

        /// <summary>
        /// Starts the testing process.
        /// </summary>
        protected void StartTest()
        {
            foreach (ControlAccountTesterItem testerItem in testers)
            {
                testerItem.TestAsync();
            }
        }

        /// <summary>
        /// Cancels the testing
        /// </summary>
        protected void Cancel()
        {
            foreach (ControlAccountTesterItem testerItem in testers)
            {
                testerItem.Cancel();
            }
        }

        private void loadRecursively(IBindingAccountConfiguration bindingConfiguration, IAccountConfiguration accountConfiguration)
        {
            // Only testable configurations get an item, and each item also receives the binding
            // configuration that contains it.
            if (ConfigurationTesterFactory.IsTestableConfiguration(accountConfiguration))
            {
                // When the account is not a mail configuration, the address is null and
                // MailAddress.Invalid is passed instead.
                IConfigurationTester tester = ConfigurationTesterFactory.GetConfigurationTester(accountConfiguration, address ?? MailAddress.Invalid, Application.ProductName.EnsureNotNull(),
                    "10.4.5674.0", Program.InteractionController);
                ControlAccountTesterItem testerItem = new ControlAccountTesterItem(this, address ?? MailAddress.Invalid, tester, bindingConfiguration, accountConfiguration)
                {
                    Dock = DockStyle.Top
                };
                testerItem.AutoSize = true;
                testerItem.AutoSizeMode = AutoSizeMode.GrowOnly;
                testerItem.ConfigurationFixed += testerItem_ConfigurationFixed;
                testerItem.StateChanged += testerItem_StateChanged;
                testerItem.Padding = new Padding(0, 0, 0, 3);
                // The message is copied only when set; otherwise the item keeps its own default.
                if (ConfigurationFixedSuccessMessage != null)
                {
                    testerItem.ConfigurationFixedSuccessMessage = ConfigurationFixedSuccessMessage;
                }
                testers.Add(testerItem);
            }

            if (accountConfiguration is MailAccountConfiguration mailAccountConfiguration && mailAccountConfiguration.ProviderName != null && OAuthHelperBase.CanCreate(mailAccountConfiguration.ProviderName))
            {
                //this configuration has built-in tests - skip its children
                return;
            }

            // Traversal is depth first, so a testable binding configuration B with testable
            // children A1 and A2 yields the items B, A1, A2.
            if (accountConfiguration is IBindingAccountConfiguration bindingAccountConfiguration)
            {
                foreach (IAccountConfiguration configuration in bindingAccountConfiguration.AccountConfigurations)
                {
                    loadRecursively(bindingAccountConfiguration, configuration);
                }
            }
        }

        private void testerItem_ConfigurationFixed(object sender, EventArgs e)
        {
            // The updating flag is raised around ApplyChanges so the echoed AccountChanged event
            // does not tear down the items that reported the fix.
            updating = true;
            source?.ApplyChanges(accountConfiguration);
            updating = false;
        }

        private void testerItem_StateChanged(object sender, EventArgs e)
        {
            UpdateAllOk();
            UpdateButtonAnalyzeEnabled();
        }

        private void ControlAccountTester_EnabledChanged(object sender, EventArgs e)
        {
            // Re-enabling an active control restarts tests only with Autostart; disabling it, or
            // an inactive control, cancels them.
            if (Enabled && Active)
            {
                if (Autostart)
                {
                    StartTest();
                }
            }
            else
            {
                Cancel();
            }
        }

        private void UpdateButtonAnalyzeEnabled()
        {
            // With no items the button stays disabled; otherwise it is disabled while any item is
            // Running or Fixing.
            if (testers.Count == 0)
            {
                buttonAnalyze.Enabled = false;
            }
            else
            {
                bool analyzing = false;
                foreach (var tester in testers)
                {
                    if (tester.State == ControlAccountTesterItem.TesterItemState.Running || tester.State == ControlAccountTesterItem.TesterItemState.Fixing)
                    {
                        analyzing = true;
                        break;
                    }
                }

                buttonAnalyze.Enabled = !analyzing;
            }
        }

        private void buttonAnalyze_Click(object sender, EventArgs e)
        {
            StartTest();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The control detaches from the source and cancels running tests before the base class
            // disposes it.
            if (Source != null)
            {
                Source.AccountChanged -= accountSource_AccountChanged;
                Cancel();
                source = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlAccountTester));
            this.flowButtons = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
            this.buttonAnalyze = new MailClient.Common.UI.Controls.ControlButton();
            this.flowButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowButtons
            // 
            resources.ApplyResources(this.flowButtons, "flowButtons");
            this.flowButtons.Controls.Add(this.buttonAnalyze);
            this.flowButtons.Name = "flowButtons";
            // 
            // buttonAnalyze
            // 
            resources.ApplyResources(this.buttonAnalyze, "buttonAnalyze");
            this.buttonAnalyze.Name = "buttonAnalyze";
            this.buttonAnalyze.Click += new System.EventHandler(this.buttonAnalyze_Click);
            // 
            // ControlAccountTester
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowButtons);
            this.Name = "ControlAccountTester";
            this.EnabledChanged += new System.EventHandler(this.ControlAccountTester_EnabledChanged);
            this.flowButtons.ResumeLayout(false);
            this.flowButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
