/*
 * Edits only the display name of a Slack account. The text box is filled from the held
 * configuration at construction and refreshed when that configuration reports an AccountName
 * change. Its TextChanged handler also writes every edit straight into the configuration. Apply
 * stores the trimmed name, taking the account offline first and then online again when there is an
 * account. Close unhooks the listener and applies only when the dialog result is OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.UI.Controls;

namespace MailClient.Protocols.Slack;

public class SlackOptionsControl : OptionsControl, IAccountConfigurationSource
{
    private readonly SlackAccountConfiguration accountConfiguration;

    private readonly SlackAccount account;

    private IContainer components;

    private SeparatorBox separatorBox1;

    private TableLayoutPanelEx tableLayoutPanelEx1;

    private RightAlignedLabel rightAlignedLabel4;

    private ControlTextBox controlTextBoxAccountName;

    public event EventHandler AccountChanged
    {
        add
        {
        }
        remove
        {
        }
    }

    public SlackOptionsControl(SlackAccountConfiguration accountConfiguration, SlackAccount account)
    {
        this.InitializeComponent();

        this.accountConfiguration = accountConfiguration;
        this.account = account;

        this.accountConfiguration.PropertyChanged += this.Configuration_PropertyChanged;
        this.controlTextBoxAccountName.Text = accountConfiguration.AccountName;
    }

    /// <summary>
    /// The initializer runs after the constructor call, so the copied Credentials replace
    /// CredentialsConfiguration.None. Enabled is always true here, whatever the held configuration
    /// says.
    /// </summary>
    public IAccountConfiguration AccountConfiguration => new SlackAccountConfiguration(this.controlTextBoxAccountName.Text, CredentialsConfiguration.None, true, this.accountConfiguration.Priority)
    {
        EnableLog = this.accountConfiguration.EnableLog,
        ConfigurationUID = this.accountConfiguration.ConfigurationUID,
        Credentials = this.accountConfiguration.Credentials
    };

    public override bool Modified
    {
        get
        {
            if (this.accountConfiguration.AccountName != this.controlTextBoxAccountName.Text)
            {
                return true;
            }

            return false;
        }
    }

    public void ApplyChanges(IAccountConfiguration accountConfigurations)
    {
    }

    public override bool ValidateInput()
    {
        return base.ValidateInput();
    }

    public override void Apply()
    {
        if (this.Modified)
        {
            var wasOnline = false;
            // Needs an initial value because the out argument below is not assigned when account
            // is null and the && skips the call.
            OfflineReason offlineReason = default;

            if (this.account != null && this.account.GetOnlineState(out offlineReason))
            {
                this.account.GoOffline(OfflineReason.OfflineAccount);

                wasOnline = true;
            }

            this.accountConfiguration.AccountName = this.controlTextBoxAccountName.Text.Trim();

            if (this.account != null)
            {
                // Same reconnect rule as for Rocket.Chat: back online if the account was online,
                // or if it was offline because of a passphrase or protocol configuration change.
                if (wasOnline || offlineReason == OfflineReason.PassphraseChanged || offlineReason == OfflineReason.ProtocolConfigurationChanged)
                {
                    this.account.GoOnline();
                }
            }
        }
    }

    public override void Close(DialogResult result)
    {
        this.accountConfiguration.PropertyChanged -= this.Configuration_PropertyChanged;

        if (result == DialogResult.OK)
        {
            this.Apply();
        }
    }

    private void Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        this.SafeBeginInvoke(() =>
        {
            if (e.PropertyName == "AccountName")
            {
                this.controlTextBoxAccountName.Text = this.accountConfiguration.AccountName;
            }
        });
    }

    /// <summary>
    /// Copies the untrimmed text into the configuration on every change, which in turn raises
    /// AccountName through Configuration_PropertyChanged.
    /// </summary>
    private void controlTextBoxAccountName_TextChanged(object sender, TextChangedEventArgs e)
    {
        this.accountConfiguration.AccountName = this.controlTextBoxAccountName.Text;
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
    /// A single boxed table holds the name label and text box, and the TextChanged handler is
    /// attached here.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlackOptionsControl));
        this.separatorBox1 = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.rightAlignedLabel4 = new MailClient.Common.UI.Controls.RightAlignedLabel();
        this.controlTextBoxAccountName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.separatorBox1.SuspendLayout();
        this.tableLayoutPanelEx1.SuspendLayout();
        this.SuspendLayout();
        // 
        // separatorBox1
        // 
        resources.ApplyResources(this.separatorBox1, "separatorBox1");
        this.separatorBox1.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Box;
        this.separatorBox1.Controls.Add(this.tableLayoutPanelEx1);
        this.separatorBox1.Name = "separatorBox1";
        // 
        // tableLayoutPanelEx1
        // 
        resources.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
        this.tableLayoutPanelEx1.Controls.Add(this.rightAlignedLabel4, 0, 0);
        this.tableLayoutPanelEx1.Controls.Add(this.controlTextBoxAccountName, 1, 0);
        this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
        // 
        // rightAlignedLabel4
        // 
        resources.ApplyResources(this.rightAlignedLabel4, "rightAlignedLabel4");
        this.rightAlignedLabel4.Name = "rightAlignedLabel4";
        // 
        // controlTextBoxAccountName
        // 
        resources.ApplyResources(this.controlTextBoxAccountName, "controlTextBoxAccountName");
        this.controlTextBoxAccountName.Name = "controlTextBoxAccountName";
        this.controlTextBoxAccountName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.controlTextBoxAccountName_TextChanged);
        // 
        // SlackOptionsControl
        // 
        this.Controls.Add(this.separatorBox1);
        this.Name = "SlackOptionsControl";
        resources.ApplyResources(this, "$this");
        this.separatorBox1.ResumeLayout(false);
        this.tableLayoutPanelEx1.ResumeLayout(false);
        this.tableLayoutPanelEx1.PerformLayout();
        this.ResumeLayout(false);
    }
}
