/*
 * Shows the test status of one account configuration as a status icon or spinner, a label and a
 * Fix button. TestAsync and the Fix button both go through DoWorkAsync. Under workerLock,
 * DoWorkAsync cancels the current job by replacing the shared CancellationTokenSource, then runs
 * either a connection test or an autodiscovery-based fix. UI changes are routed through SafeInvoke
 * and skipped once their token is cancelled. The State setter drives every visual and raises
 * StateChanged. A successful test or fix writes the tested configuration back through
 * tester.ApplyTestConfiguration. GetPreferredSize and the ignoreGrowOnly counter let the item
 * shrink while its state changes, even in GrowOnly auto-size mode.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Accounts.AutoDiscover;

namespace MailClient.UI.Controls
{
    public partial class ControlAccountTesterItem: UserControl
    {
        /// <summary>
        /// Initial is only the starting field value; the State setter throws for it, so once OnLoad
        /// has run the item never returns to Initial.
        /// </summary>
        public enum TesterItemState { Unknown, Running, Ok, Failed, Fixing, Disabled, Initial }

        public event EventHandler<EventArgs> StateChanged;

        public event EventHandler<EventArgs> ConfigurationFixed;

        /// <summary>
        /// Guards the read-cancel-replace of tokenSource in DoWorkAsync and Cancel.
        /// </summary>
        readonly object workerLock = new object();
        private readonly IBindingAccountConfiguration bindingConfiguration;
        private readonly IConfigurationTester tester;
        private TesterItemState state;
        /// <summary>
        /// Replaced for every job after the previous one is cancelled, so only the newest job holds
        /// an uncancelled token.
        /// </summary>
        private CancellationTokenSource tokenSource = new CancellationTokenSource();
        private readonly global::MailClient.Mail.MailAddress address = global::MailClient.Mail.MailAddress.Invalid;
        private Image statusImage;
        /// <summary>
        /// Starts from the account's SaveSecret and is updated by the credentials prompt (by ref)
        /// and by the autodiscovery result; it decides whether a fixed identity keeps its password.
        /// </summary>
        private bool savePassword;
        private readonly ControlAccountTester parent;
        /// <summary>
        /// Nesting counter; while it is above zero, GetPreferredSize skips the GrowOnly clamp.
        /// </summary>
        private int ignoreGrowOnly;

        private enum WorkerJob
        {
            None,
            Test,
            Fix //may cancel test
        }

        /// <summary>
        /// Leaves state at Initial so that OnLoad chooses the first shown state.
        /// </summary>
        private ControlAccountTesterItem()
        {
            InitializeComponent();

            state = TesterItemState.Initial;
        }

        /// <summary>
        /// Configuration is a separate test copy built by the tester, so edits made during testing
        /// reach Account only through ApplyTestConfiguration.
        /// </summary>
        public ControlAccountTesterItem(ControlAccountTester parent, global::MailClient.Mail.MailAddress address, IConfigurationTester tester, IBindingAccountConfiguration bindingConfiguration, IAccountConfiguration configuration) : this()
        {
            this.parent = parent;
            this.address = address;
            this.bindingConfiguration = bindingConfiguration;
            this.Account = configuration;
            this.tester = tester;
            this.Configuration = tester.GetTestConfiguration(bindingConfiguration, configuration);
            this.savePassword = configuration.Credentials.SaveSecret;
            this.groupMain.Text = this.Account.ProtocolName;
        }

        /// <summary>
        /// Shown after a successful fix; it can be set from outside but only read here.
        /// </summary>
        public string ConfigurationFixedSuccessMessage
        {
            private get;
            set;
        } = Resources.UI.Controls_base.SettingsFixed;

        public IAccountConfiguration Account
        {
            get;
        }

        public IAccountConfiguration Configuration
        {
            get;
        }

        public void UpdateAutoSizeMode(AutoSizeMode mode)
        {
            this.tableMain.AutoSizeMode = mode;
        }

        protected virtual void OnConfigurationFixed(EventArgs e)
        {
            this.ConfigurationFixed?.Invoke(this, e);
        }

        public TesterItemState State
        {
            get
            {
                return this.state;
            }

            // Assigning the current value does nothing, so StateChanged fires only on real
            // transitions.
            private set
            {
                if (this.state == value) return;

                this.state = value;

                // Lets the preferred size shrink while visuals change, for example when the Fix
                // button is hidden.
                this.BeginIgnoreGrowOnly();

                // The 16x16 icon size is passed through ScaleUtils for this control before an
                // image is picked.
                var size = ScaleUtils.Scale(this, new Size(16, 16));

                switch (state)
                {
                    case TesterItemState.Ok:
                        this.statusImage = MultiResImageResources.Ok.GetSuitableImageForSize(size);
                        this.controlWaiting.Visible = false;
                        this.buttonFix.Visible = false;
                        this.Enabled = true;
                        this.labelStatus.Text = Resources.UI.Controls_base.Ok;
                        break;
                    case TesterItemState.Failed:
                        this.statusImage = MultiResImageResources.Failed.GetSuitableImageForSize(size);
                        this.controlWaiting.Visible = false;
                        this.buttonFix.Visible = true;
                        this.buttonFix.Enabled = true;
                        this.Enabled = true;
                        this.labelStatus.Text = Resources.UI.Controls_base.Failed;
                        break;
                    case TesterItemState.Fixing:
                        // No icon while fixing; the spinner takes its place and the Fix button
                        // stays visible but disabled.
                        this.statusImage = null;
                        this.controlWaiting.Visible = true;
                        this.buttonFix.Visible = true;
                        this.buttonFix.Enabled = false;
                        this.Enabled = true;
                        this.labelStatus.Text = Resources.UI.Controls_base.Fixing;
                        break;
                    case TesterItemState.Running:
                        this.statusImage = null;
                        this.controlWaiting.Visible = true;
                        this.buttonFix.Visible = false;
                        this.Enabled = true;
                        this.labelStatus.Text = Resources.UI.Controls_base.Testing;
                        break;
                    case TesterItemState.Unknown:
                        this.statusImage = MultiResImageResources.Unknown.GetSuitableImageForSize(size);
                        this.controlWaiting.Visible = false;
                        this.buttonFix.Visible = false;
                        this.Enabled = true;
                        this.labelStatus.Text = Resources.UI.Controls_base.UnknownState;
                        break;
                    case TesterItemState.Disabled:
                        this.statusImage = MultiResImageResources.Unknown.GetSuitableImageForSize(size);
                        this.controlWaiting.Visible = false;
                        this.buttonFix.Visible = false;
                        this.Enabled = false;
                        this.labelStatus.Text = Resources.UI.Controls_base.Disabled;
                        break;
                    default:
                        throw new NotImplementedException();
                }

                // SetImage returns early on a null image, so the old picture stays but is hidden
                // here.
                this.panelImage.Visible = statusImage != null;

                this.SetImage();

                this.EndIgnoreGrowOnly();

                this.Invalidate();

                OnStateChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only the first load picks a state; a later load keeps whatever a test or fix has set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (state == TesterItemState.Initial)
            {
                State = Configuration.Enabled ? TesterItemState.Unknown : TesterItemState.Disabled;
            }

            this.controlWaiting.Size = ScaleUtils.Scale(this, new Size(23, 23));
        }

        protected virtual void OnStateChanged(EventArgs e)
        {
            this.StateChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Re-renders the icon so that a disabled item shows its grayscale form.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            this.SetImage();
        }
        
        /// <summary>
        /// Starting a test cancels any test or fix already running on this item.
        /// </summary>
        public Task TestAsync()
        {
            return DoWorkAsync(WorkerJob.Test);
        }

        private void SetImage()
        {
            if(this.statusImage==null) return;

            // A new grayscale copy is made on each call while the control is disabled.
            this.panelImage.Image = this.Enabled ? this.statusImage : this.statusImage.MakeGrayscaleImage();

            // Triggers tableMain_Layout, which resizes panelStatus to the new image.
            this.tableMain.PerformLayout();
        }

        /// <summary>
        /// Cancellation is swallowed only when this job's own token was cancelled; any other
        /// exception reaches the caller.
        /// </summary>
        private async Task DoWorkAsync(WorkerJob job)
        {
            CancellationToken token;
            lock (this.workerLock)
            {
                // WorkerJob.None returns before the running job is cancelled, so it never
                // interrupts work.
                if (job == WorkerJob.None) return;

                // The old job sees its token cancelled, and its pending UI callbacks then do
                // nothing.
                this.tokenSource.Cancel();

                this.tokenSource = new CancellationTokenSource();
                token = this.tokenSource.Token;
            }

            try
            {
                switch (job)
                {
                    case WorkerJob.Test:
                        await WorkerTestJobAsync(token);
                        break;
                    case WorkerJob.Fix:
                        await WorkerFixJobAsync(token);
                        break;
                    // Unreachable in practice, since None returned inside the lock.
                    case WorkerJob.None:
                        throw new InvalidOperationException();
                    default:
                        throw new NotImplementedException();
                }
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
            }
        }

        /// <summary>
        /// The first SafeInvoke returns false when the job was cancelled, or when the configuration
        /// is disabled (showing Disabled); otherwise it shows Running and the test proceeds.
        /// </summary>
        private async Task WorkerTestJobAsync(CancellationToken token)
        {
            if (this.Configuration == null || !this.SafeInvoke(() =>
            {
                if (token.IsCancellationRequested) return false;

                if (!Configuration.Enabled)
                {
                    this.UpdateWorkStatus(TesterItemState.Disabled);

                    return false;
                }

                this.UpdateWorkStatus(TesterItemState.Running);

                return true;

            })) return;

            bool success;
            // Allows up to three credential prompts. On rejections repeat goes 3→2, 2→1 and 1→0,
            // and the fourth rejection fails the test, so there are at most four attempts.
            int repeat = 3;
            ConfigurationTestResultCode result;
            do
            {
                // The fix job sets 8000 on the same tester, so each test resets the timeout.
                this.tester.Timeout = 0;
                var r = await this.tester.TestConfigurationAsync(this.Configuration, token);
                result = r.Code;

                if (token.IsCancellationRequested) return;

                // true ends the loop; it becomes false only when the user supplied new
                // credentials, and declining the prompt leaves it true with CredentialsRejected.
                success = true;

                if (result == ConfigurationTestResultCode.CredentialsRejected && repeat-- > 0)
                {
                    var username = this.Configuration.Credentials.Username;
                    var password = this.Configuration.Credentials.RevealPassword();

                    if (this.parent.GetTestCredentials(this.Account, token, ref username, ref password, ref this.savePassword))
                    {
                        success = false;
                        // Only the test copy gets the new credentials here; the account is updated
                        // later if the test succeeds.
                        this.Configuration.Credentials = new CredentialsConfiguration(SecretType.Password, username, Sensitive.From(password), true);
                    }
                }
            } while (result == ConfigurationTestResultCode.CredentialsRejected && !success);

            // Success applies the tested configuration to Account through the binding; each
            // failure code marks Failed, with a specific message for rejected credentials or an
            // unresponsive server.
            this.SafeInvoke(() =>
            {
                if (token.IsCancellationRequested) return;

                switch (result)
                {
                    case ConfigurationTestResultCode.Success:
                        this.State = TesterItemState.Ok;
                        this.tester.ApplyTestConfiguration(this.bindingConfiguration, this.Configuration, this.Account);
                        break;
                    case ConfigurationTestResultCode.CredentialsRejected:
                        this.UpdateWorkStatus(TesterItemState.Failed, Resources.UI.Controls_base.CredentialsRejected);
                        break;
                    case ConfigurationTestResultCode.ServerNotResponding:
                        this.UpdateWorkStatus(TesterItemState.Failed, Resources.UI.Controls_base.ServerNotResponding);
                        break;
                    case ConfigurationTestResultCode.GeneralFailure:
                        this.UpdateWorkStatus(TesterItemState.Failed);
                        break;
                }
            });
        }

        /// <summary>
        /// Same gating as the test job, but the item shows Fixing instead of Running.
        /// </summary>
        private async Task WorkerFixJobAsync(CancellationToken token)
        {
            if (this.Configuration == null || !this.SafeInvoke(() =>
            {
                if (token.IsCancellationRequested) return false;

                if (!Configuration.Enabled)
                {
                    this.UpdateWorkStatus(TesterItemState.Disabled);

                    return false;
                }

                this.UpdateWorkStatus(TesterItemState.Fixing);

                return true;

            })) return;

            // Mirrors autodiscovery progress text in the status label until the job is cancelled.
            Action<AutoDiscoverProgress> progress = progress =>
            {
                this.SafeInvoke(() =>
                {
                    if (!token.IsCancellationRequested)
                    {
                        this.labelStatus.Text = progress.Status;
                    }
                });
            };

            // The fixer wraps the test configuration and tester as the only provider autodiscovery
            // may use.
            var fixer = new MailSettingsFixer(Configuration, tester);

            // The awaited call returns both the discovery result and a save-password choice, which
            // overwrites savePassword.
            this.tester.Timeout = 8000;

            (var result, this.savePassword) = await Program.AutoDiscover
                                            .PerformAutodiscoveryAsync(
                                                   address,
                                                   new Provider[] { fixer },
                                                   progress,
                                                   token,
                                                   this.Configuration.Credentials.SaveSecret,
                                                   DesktopAutoDiscover.CreateController(this.ParentForm.EnsureNotNull()),
                                                   Program.InteractionController
                                            )
                                            .ConfigureAwait(false);

            // After ConfigureAwait(false) the continuation may not run on the UI thread, so every
            // UI change goes through SafeInvoke.
            this.SafeInvoke(() =>
            {
                if (token.IsCancellationRequested) return;

                if (result.Status == AutoDiscoverStatus.Ok)
                {
                    this.State = TesterItemState.Ok;
                    // Written after State, because the setter first puts the generic Ok text in
                    // the label.
                    this.labelStatus.Text = ConfigurationFixedSuccessMessage;

                    var identity = result.Identity;
                    // The password is cleared unless saving was chosen, and the save flag is then
                    // set true in both cases.
                    if (!this.savePassword)
                    {
                        identity.Credentials = identity.Credentials.ClearPassword();
                    }
                    identity.Credentials = identity.Credentials.WithSaveFlag(true);

                    // Writes the discovered identity into Account, then notifies listeners through
                    // ConfigurationFixed.
                    tester.ApplyTestConfiguration(this.bindingConfiguration, identity, Account);
                    OnConfigurationFixed(EventArgs.Empty);
                }
                else
                {
                    this.State = TesterItemState.Failed;
                    this.labelStatus.Text = Resources.UI.Controls_base.FixingFailed;
                }
            });
        }

        private void UpdateWorkStatus(TesterItemState state)
        {
            this.UpdateWorkStatus(state, null);
        }

        /// <summary>
        /// A null text keeps the label text the State setter just chose.
        /// </summary>
        private void UpdateWorkStatus(TesterItemState state, string? text)
        {
            this.State = state;
            if(text!=null)
                this.labelStatus.Text = text;
        }

        /// <summary>
        /// Acts only from Failed; while Fixing the button is disabled, and in other states it is
        /// hidden.
        /// </summary>
        private async void buttonFix_Click(object sender, EventArgs e)
        {
            if (this.state == TesterItemState.Failed)
            {
                await DoWorkAsync(WorkerJob.Fix);
            }
        }

        /// <summary>
        /// Cancels the current job and moves Running back to Unknown and Fixing back to Failed;
        /// other states stay as they are, and the worker's token checks stop it from overwriting
        /// this.
        /// </summary>
        public void Cancel()
        {
            this.SafeInvoke(() =>
            {
                lock (this.workerLock)
                {
                    this.tokenSource.Cancel();
                    switch (this.State)
                    {
                        case TesterItemState.Running:
                            this.State = TesterItemState.Unknown;
                            break;
                        case TesterItemState.Fixing:
                            this.State = TesterItemState.Failed;
                            break;
                    }
                }
            });
        }

        public void BeginIgnoreGrowOnly()
        {
            this.ignoreGrowOnly++;
        }

        /// <summary>
        /// Re-runs layout only when the outermost Begin/End pair closes.
        /// </summary>
        public void EndIgnoreGrowOnly()
        {
            if(--this.ignoreGrowOnly==0)
                this.PerformLayout();
        }

        /// <summary>
        /// Takes the border size from the control size minus groupMain's display area. Example:
        /// control 300x60, display area 280x40, border 20x20. A proposed 200x50 becomes 180x30 for
        /// tableMain. If the table prefers 250x24, the result is 270x44, and GrowOnly then raises
        /// it to 300x60. An empty proposed size is passed to the table unchanged.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            var actual = proposedSize;
            var borderSize = this.Size - this.groupMain.DisplayRectangle.Size;

            if (!actual.IsEmpty)
            {
                actual.Width = Math.Max(0, actual.Width - borderSize.Width);
                actual.Height = Math.Max(0, actual.Height - borderSize.Height);
            }

            var size = this.tableMain.GetPreferredSize(actual);

            size += borderSize;

            if (this.AutoSizeMode == AutoSizeMode.GrowOnly && this.ignoreGrowOnly == 0)
            {
                if (size.Width < this.Width) size.Width = this.Width;
                if (size.Height < this.Height) size.Height = this.Height;
            }

            return size;
        }

        /// <summary>
        /// Makes panelStatus fit the larger of the spinner and the image's far edge. Example: a
        /// 23x23 spinner and a 16x16 image at offset 2,3 give 23x23.
        /// </summary>
        private void tableMain_Layout(object sender, LayoutEventArgs e)
        {
            this.panelStatus.Size = new Size(
                                               Math.Max(this.controlWaiting.Width, this.panelImage.Width+this.panelImage.Left), 
                                               Math.Max(this.controlWaiting.Height, this.panelImage.Height+this.panelImage.Top)
                                           );
        }

        /// <summary>
        /// Disposes the designer components container before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
