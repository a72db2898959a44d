/*
 * Shows and edits the settings of one Rocket.Chat account: display name, server address, user
 * name, password and end-to-end passphrase. The constructor copies the held configuration into the
 * text boxes. Configuration_PropertyChanged keeps the boxes in step when the configuration changes
 * elsewhere. Modified compares the boxes with the configuration. Apply writes them back, first
 * taking the account offline and then bringing it online again if needed. Close unhooks the
 * listener and applies the edits only when the dialog result is OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Security;
using MailClient.UI.Controls;

namespace MailClient.Protocols.RocketChat;

public class RocketChatOptionsControl : OptionsControl, IAccountConfigurationSource
{
    /// <summary>
    /// The configuration being edited. It is read to fill the boxes and compared in Modified, and
    /// Apply replaces its values.
    /// </summary>
    private readonly RocketChatAccountConfiguration accountConfiguration;

    /// <summary>
    /// Live account, used only by Apply to take the connection down and bring it back up around a
    /// change.
    /// </summary>
    private readonly RocketChatAccount account;

    private IContainer components;

    private SeparatorBox separatorBoxServer;

    private SeparatorBox separatorBoxAuthentication;

    private TableLayoutPanelEx tableLayoutPanelEx1;

    private RightAlignedLabel labelHost;

    private ControlTextBox textBoxHost;

    private RightAlignedLabel labelUserName;

    private ControlTextBox textBoxUserName;

    private RightAlignedLabel labelPass;

    private ControlTextBox textBoxPass;

    private SeparatorBox separatorBoxAccount;

    private TableLayoutPanelEx tableLayoutPanelEx2;

    private RightAlignedLabel labelAccountName;

    private ControlTextBox textBoxAccountName;

    private TableLayoutPanelEx tableLayoutPanelEx3;

    private RightAlignedLabel labelEnd2endPassword;

    private ControlTextBox textBoxEnd2endPassword;

    /// <summary>
    /// Starts with an empty handler, so the event is never null and can be raised without a check.
    /// </summary>
    public event EventHandler AccountChanged = (s, e) => { };

    public RocketChatOptionsControl(RocketChatAccountConfiguration accountConfiguration, RocketChatAccount account)
    {
        // Layout stays suspended while the controls are built and filled, so they are laid out
        // once at the end instead of after every assignment.
        using (new LayoutSuspender(this, false))
        {
            this.InitializeComponent();

            this.accountConfiguration = accountConfiguration;
            this.account = account;

            // The control subscribes before the boxes are filled, and Close removes the
            // subscription again.
            this.accountConfiguration.PropertyChanged += this.Configuration_PropertyChanged;
            this.textBoxAccountName.Text = accountConfiguration.AccountName;
            this.textBoxHost.Text = accountConfiguration.BaseUrl;
            this.textBoxUserName.Text = accountConfiguration.Credentials.Username;
            this.textBoxPass.Text = accountConfiguration.Credentials.RevealPassword();
            this.textBoxEnd2endPassword.Text = accountConfiguration.Passphrase.RevealToString();
        }
    }

    protected override void OnCreateControl()
    {
        base.OnCreateControl();

        // Aligns the three table panels together once the control exists.
        this.AlignTableLayoutPanels(new TableLayoutPanel[] { this.tableLayoutPanelEx1, this.tableLayoutPanelEx2, this.tableLayoutPanelEx3 });
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);

        // Repeats the alignment from OnCreateControl, so a font change after creation is handled
        // too.
        this.AlignTableLayoutPanels(new TableLayoutPanel[] { this.tableLayoutPanelEx1, this.tableLayoutPanelEx2, this.tableLayoutPanelEx3 });
    }

    private void Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Each branch matches one property name and refreshes only its own boxes. The credentials
        // branch sets both user name and password, and any other property name leaves the boxes
        // unchanged.
        this.SafeBeginInvoke(() =>
        {
            if (e.PropertyName == "Credentials")
            {
                this.textBoxUserName.Text = this.accountConfiguration.Credentials.Username;
                this.textBoxPass.Text = this.accountConfiguration.Credentials.RevealPassword();
                return;
            }

            if (e.PropertyName == "AccountName")
            {
                this.textBoxAccountName.Text = this.accountConfiguration.AccountName;
                return;
            }

            if (e.PropertyName == "BaseUrl")
            {
                this.textBoxHost.Text = this.accountConfiguration.BaseUrl;
                return;
            }

            if (e.PropertyName == "Passphrase")
            {
                this.textBoxEnd2endPassword.Text = this.accountConfiguration.Passphrase.RevealToString();
            }
        });
    }

    /// <summary>
    /// True as soon as any box differs from the stored value, checked in this order. The raw,
    /// untrimmed text is compared, so "Work " against a stored "Work" counts as modified. Apply
    /// then stores the trimmed "Work".
    /// </summary>
    public override bool Modified
    {
        get
        {
            if (this.accountConfiguration.AccountName != this.textBoxAccountName.Text)
            {
                return true;
            }

            if (this.accountConfiguration.BaseUrl != this.textBoxHost.Text)
            {
                return true;
            }

            if (this.accountConfiguration.Credentials.Username != this.textBoxUserName.Text)
            {
                return true;
            }

            if (this.accountConfiguration.Credentials.RevealPassword() != this.textBoxPass.Text)
            {
                return true;
            }

            if (this.accountConfiguration.Passphrase.RevealToString() != this.textBoxEnd2endPassword.Text)
            {
                return true;
            }

            return false;
        }
    }

    public override bool ValidateInput()
    {
        // The && stops at the first empty box, so only that box gets focus. The end-to-end
        // passphrase is not checked and may be left empty.
        return ValidateNotEmpty(this.textBoxAccountName) && ValidateNotEmpty(this.textBoxHost) && ValidateNotEmpty(this.textBoxUserName) && ValidateNotEmpty(this.textBoxPass);
    }

    public override void Apply()
    {
        if (this.Modified)
        {
            // If GetOnlineState reports online, the account is taken offline before its
            // configuration is rewritten. The new values then take effect on the next GoOnline.
            var wasOnline = false;

            if (this.account.GetOnlineState(out OfflineReason offlineReason))
            {
                this.account.GoOffline(OfflineReason.OfflineAccount);

                wasOnline = true;
            }

            Secret<char> password = Sensitive.From(this.textBoxPass.Text);

            this.accountConfiguration.AccountName = this.textBoxAccountName.Text.Trim();
            this.accountConfiguration.BaseUrl = this.textBoxHost.Text.Trim();
            // Saves the trimmed user name together with the password secret. The last argument is
            // true only when Sensitive.IsClear reports the password as not clear.
            this.accountConfiguration.Credentials = new CredentialsConfiguration(SecretType.Password, this.textBoxUserName.Text.Trim(), password, !Sensitive.IsClear(password));
            // The passphrase is marked to be remembered only when the global chat passphrase
            // policy is Always.
            this.accountConfiguration.Passphrase = new PassphraseConfiguration(Sensitive.From(this.textBoxEnd2endPassword.Text), MailClient.Program.Settings.ChatEndToEndPassphraseRemember == PassphraseStoragePolicy.Always);

            // Reconnects if the account was online before, or if it was offline because its
            // passphrase or protocol configuration had changed.
            if (wasOnline || offlineReason == OfflineReason.PassphraseChanged || offlineReason == OfflineReason.ProtocolConfigurationChanged)
            {
                this.account.GoOnline();
            }
        }
    }

    public override void Close(DialogResult result)
    {
        // Unhooked before Apply runs, so the configuration writes made by Apply do not queue
        // refreshes into a control that is closing.
        this.accountConfiguration.PropertyChanged -= this.Configuration_PropertyChanged;

        if (result == DialogResult.OK)
        {
            this.Apply();
        }
    }

    /// <summary>
    /// Builds a new configuration from the current, untrimmed box text, with the password flag
    /// fixed to true. Enabled, Priority, EnableLog and ConfigurationUID are copied from the held
    /// configuration.
    /// </summary>
    public IAccountConfiguration AccountConfiguration
    {
        get
        {
            Secret<char> password = Sensitive.From(this.textBoxPass.Text);
            var credentials = new CredentialsConfiguration(SecretType.Password, this.textBoxUserName.Text, password, true);

            return new RocketChatAccountConfiguration(this.textBoxAccountName.Text, credentials, this.accountConfiguration.Enabled, this.accountConfiguration.Priority)
            {
                EnableLog = this.accountConfiguration.EnableLog,
                ConfigurationUID = this.accountConfiguration.ConfigurationUID
            };
        }
    }

    public void ApplyChanges(IAccountConfiguration accountConfigurations)
    {
        // The cast throws InvalidCastException if the argument is a different configuration type.
        // The passphrase box is not touched here.
        var configuration = (RocketChatAccountConfiguration)accountConfigurations;

        this.textBoxAccountName.Text = configuration.AccountName;
        this.textBoxHost.Text = configuration.BaseUrl;
        this.textBoxUserName.Text = configuration.Credentials.Username;
        this.textBoxPass.Text = configuration.Credentials.RevealPassword();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Places the host row in the server box, the user name and password rows in the authentication
    /// box, and the account name and passphrase rows in the account box. Text, sizes and positions
    /// come from the resource file.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RocketChatOptionsControl));
        this.separatorBoxServer = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.labelHost = new MailClient.Common.UI.Controls.RightAlignedLabel();
        this.textBoxHost = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.separatorBoxAuthentication = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx3 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.textBoxPass = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.labelPass = new MailClient.Common.UI.Controls.RightAlignedLabel();
        this.textBoxUserName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.labelUserName = new MailClient.Common.UI.Controls.RightAlignedLabel();
        this.separatorBoxAccount = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.labelAccountName = new MailClient.Common.UI.Controls.RightAlignedLabel();
        this.textBoxAccountName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.labelEnd2endPassword = new MailClient.Common.UI.Controls.RightAlignedLabel();
        this.textBoxEnd2endPassword = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.separatorBoxServer.SuspendLayout();
        this.tableLayoutPanelEx1.SuspendLayout();
        this.separatorBoxAuthentication.SuspendLayout();
        this.tableLayoutPanelEx3.SuspendLayout();
        this.separatorBoxAccount.SuspendLayout();
        this.tableLayoutPanelEx2.SuspendLayout();
        this.SuspendLayout();
        // 
        // separatorBoxServer
        // 
        this.separatorBoxServer.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Box;
        this.separatorBoxServer.Controls.Add(this.tableLayoutPanelEx1);
        resources.ApplyResources(this.separatorBoxServer, "separatorBoxServer");
        this.separatorBoxServer.Name = "separatorBoxServer";
        // 
        // tableLayoutPanelEx1
        // 
        resources.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
        this.tableLayoutPanelEx1.Controls.Add(this.labelHost, 0, 0);
        this.tableLayoutPanelEx1.Controls.Add(this.textBoxHost, 1, 0);
        this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
        // 
        // labelHost
        // 
        resources.ApplyResources(this.labelHost, "labelHost");
        this.labelHost.Name = "labelHost";
        // 
        // textBoxHost
        // 
        resources.ApplyResources(this.textBoxHost, "textBoxHost");
        this.textBoxHost.Name = "textBoxHost";
        // 
        // separatorBoxAuthentication
        // 
        this.separatorBoxAuthentication.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Box;
        this.separatorBoxAuthentication.Controls.Add(this.tableLayoutPanelEx3);
        resources.ApplyResources(this.separatorBoxAuthentication, "separatorBoxAuthentication");
        this.separatorBoxAuthentication.Name = "separatorBoxAuthentication";
        // 
        // tableLayoutPanelEx3
        // 
        resources.ApplyResources(this.tableLayoutPanelEx3, "tableLayoutPanelEx3");
        this.tableLayoutPanelEx3.Controls.Add(this.textBoxPass, 1, 1);
        this.tableLayoutPanelEx3.Controls.Add(this.labelPass, 0, 1);
        this.tableLayoutPanelEx3.Controls.Add(this.textBoxUserName, 1, 0);
        this.tableLayoutPanelEx3.Controls.Add(this.labelUserName, 0, 0);
        this.tableLayoutPanelEx3.Name = "tableLayoutPanelEx3";
        // 
        // textBoxPass
        // 
        resources.ApplyResources(this.textBoxPass, "textBoxPass");
        this.textBoxPass.Name = "textBoxPass";
        // 
        // labelPass
        // 
        resources.ApplyResources(this.labelPass, "labelPass");
        this.labelPass.Name = "labelPass";
        // 
        // textBoxUserName
        // 
        resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
        this.textBoxUserName.Name = "textBoxUserName";
        // 
        // labelUserName
        // 
        resources.ApplyResources(this.labelUserName, "labelUserName");
        this.labelUserName.Name = "labelUserName";
        // 
        // separatorBoxAccount
        // 
        this.separatorBoxAccount.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Box;
        this.separatorBoxAccount.Controls.Add(this.tableLayoutPanelEx2);
        resources.ApplyResources(this.separatorBoxAccount, "separatorBoxAccount");
        this.separatorBoxAccount.Name = "separatorBoxAccount";
        // 
        // tableLayoutPanelEx2
        // 
        resources.ApplyResources(this.tableLayoutPanelEx2, "tableLayoutPanelEx2");
        this.tableLayoutPanelEx2.Controls.Add(this.labelAccountName, 0, 0);
        this.tableLayoutPanelEx2.Controls.Add(this.textBoxAccountName, 1, 0);
        this.tableLayoutPanelEx2.Controls.Add(this.labelEnd2endPassword, 0, 1);
        this.tableLayoutPanelEx2.Controls.Add(this.textBoxEnd2endPassword, 1, 1);
        this.tableLayoutPanelEx2.Name = "tableLayoutPanelEx2";
        // 
        // labelAccountName
        // 
        resources.ApplyResources(this.labelAccountName, "labelAccountName");
        this.labelAccountName.Name = "labelAccountName";
        // 
        // textBoxAccountName
        // 
        resources.ApplyResources(this.textBoxAccountName, "textBoxAccountName");
        this.textBoxAccountName.Name = "textBoxAccountName";
        // 
        // labelEnd2endPassword
        // 
        resources.ApplyResources(this.labelEnd2endPassword, "labelEnd2endPassword");
        this.labelEnd2endPassword.Name = "labelEnd2endPassword";
        // 
        // textBoxEnd2endPassword
        // 
        resources.ApplyResources(this.textBoxEnd2endPassword, "textBoxEnd2endPassword");
        this.textBoxEnd2endPassword.Name = "textBoxEnd2endPassword";
        // 
        // RocketChatOptionsControl
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.Controls.Add(this.separatorBoxAuthentication);
        this.Controls.Add(this.separatorBoxServer);
        this.Controls.Add(this.separatorBoxAccount);
        this.Name = "RocketChatOptionsControl";
        resources.ApplyResources(this, "$this");
        this.separatorBoxServer.ResumeLayout(false);
        this.tableLayoutPanelEx1.ResumeLayout(false);
        this.tableLayoutPanelEx1.PerformLayout();
        this.separatorBoxAuthentication.ResumeLayout(false);
        this.tableLayoutPanelEx3.ResumeLayout(false);
        this.tableLayoutPanelEx3.PerformLayout();
        this.separatorBoxAccount.ResumeLayout(false);
        this.tableLayoutPanelEx2.ResumeLayout(false);
        this.tableLayoutPanelEx2.PerformLayout();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Uses the shared null-or-empty check, so text made only of spaces passes. The first empty box
    /// gets focus so the user sees which field is missing.
    /// </summary>
    internal static bool ValidateNotEmpty(ControlTextBox textBox)
    {
        bool isEmpty = StringExtensions.IsNullOrEmpty(textBox.Text);

        if (isEmpty)
        {
            textBox.Focus();
        }

        return !isEmpty;
    }
}
