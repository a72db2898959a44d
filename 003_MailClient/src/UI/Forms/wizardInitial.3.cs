/*
 * Collects the mail account settings from the wizard's incoming-server, outgoing-server and
 * test-configuration pages and assembles them into one bound account configuration. When the test
 * page is shown going forward, the form builds a MailAccountConfiguration from the cached incoming
 * and outgoing protocol configurations, rebuilding whichever one was cleared by a field change. It
 * then either starts an OAuth step for a few recognised provider host pairs or hands itself to the
 * tester control as its configuration source. ApplyChanges runs the other way, filling the fields
 * from an existing configuration. The updatingSettings flag keeps those programmatic edits from
 * discarding the cached configurations.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Protocols.AirSync;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Smtp;
using MailClient.UI.Controls;
using MailClient.UI.Wizard;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace MailClient.UI.Forms;

public partial class wizardInitial : BorderlessBaseForm, IAccountConfigurationSource
{
    /// <summary>
    /// The tester control reads the account through this property once it is given this form as its
    /// Source; it is null until the test page has built a configuration or ApplyChanges has stored
    /// one.
    /// </summary>
    public IAccountConfiguration? AccountConfiguration => newAccountConfiguration;

    /// <summary>
    /// Validates the outgoing page before moving on. Each failure sets e.Page back to this page,
    /// focuses the offending box and returns before anything is built. When a configuration already
    /// exists, an SMTP configuration is appended to it and bound to it.
    /// </summary>
    private void outgoingServerWizardPage_CloseFromNext(object sender, PageEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(text_Outgoing_OutgoingServer.Text))
        {
            MessageBox.Show(Resources.UI.Forms.PleaseEnterOutgoingServer, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            e.Page = outgoingServerWizardPage;
            ActiveControl = text_Outgoing_OutgoingServer;
            return;
        }


        // Accepts "host" or "host:port"; a bare host yields port -1, which the constructor below
        // turns into 25.
        if (!tryParsePort(text_Outgoing_OutgoingServer.Text, out string outgoingServer, out int outgoingServerPort))
        {
            MessageBox.Show(this, Resources.UI.Forms.CannotParseThePortNumber,
                Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            e.Page = outgoingServerWizardPage;
            ActiveControl = text_Outgoing_OutgoingServer;
            return;
        }

        // A user name is needed only when authentication is on; with the box checked an empty name
        // passes.
        if (check_Outgoing_WithoutAuthentification.Checked == false && string.IsNullOrWhiteSpace(text_Outgoing_OutgoingUserName.Text))
        {
            MessageBox.Show(Resources.UI.Forms.PleaseEnterOutgoingUser, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            e.Page = outgoingServerWizardPage;
            ActiveControl = text_Outgoing_OutgoingUserName;

            return;
        }

        // Nothing is appended when no account exists yet, so this page on its own never creates
        // one.
        if (newAccountConfiguration is not null)
        {
            //  Outgoing account

            Secret<char> secret = Sensitive.From(text_Outgoing_Password.Text);

            // Both branches pass identical arguments except the credentials model. Port 465
            // selects implicit TLS (SSL2) and any other port selects StartTLS; for example
            // "mail.host:587" gives port 587 with StartTLS.
            SmtpAccountConfiguration outgoingAccountConfiguration;
            if (check_Outgoing_WithoutAuthentification.Checked == true)
            {
                outgoingAccountConfiguration = new(accountID, new CredentialsConfiguration(SecretType.Password, text_Outgoing_OutgoingUserName.Text.Trim(), secret, !String.IsNullOrEmpty(text_Outgoing_Password.Text)), true, 0,
                    outgoingServer, outgoingServerPort < 0 ? 25 : outgoingServerPort, outgoingServerPort == 465 ? TlsType.SSL2 : TlsType.StartTLS, CredentialsModelTypes.Unauthenticated);
            }
            else
            {
                outgoingAccountConfiguration = new(accountID, new CredentialsConfiguration(SecretType.Password, text_Outgoing_OutgoingUserName.Text.Trim(), secret, !String.IsNullOrEmpty(text_Outgoing_Password.Text)), true, 0,
                    outgoingServer, outgoingServerPort < 0 ? 25 : outgoingServerPort, outgoingServerPort == 465 ? TlsType.SSL2 : TlsType.StartTLS, CredentialsModelTypes.Custom);
            }

            // Binding to the parent's UID ties the new SMTP entry to the account it was added to.
            outgoingAccountConfiguration.BindingConfigurationUID = newAccountConfiguration.ConfigurationUID;
            ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations.Add(outgoingAccountConfiguration);
        }
    }

    /// <summary>
    /// Leaving the test page backwards stops the tester and discards the assembled account, so the
    /// next forward visit rebuilds it from the current fields.
    /// </summary>
    private void testConfigurationWizardPage_CloseFromBack(object sender, PageEventArgs e)
    {
        controlAccount_TestConfiguration_Tester.Active = false;
        controlAccount_TestConfiguration_Tester.Enabled = false;

        newAccountConfiguration = null;
        wizard.NextEnabled = true;
        
        //  Make sure the back goes to the Incoming Server wizard page
        //  else it ends up with the currently active page from new account
        //  configuration that might have already been deleted or recreated
        if (radio_Incoming_ActiveSync.Checked)
            e.Page = incomingServerWizardPage;
    }

    /// <summary>
    /// Stops the tester when moving forward and re-enables Next, which the test page may have
    /// disabled while waiting for a result.
    /// </summary>
    private void testConfigurationWizardPage_CloseFromNext(object sender, PageEventArgs e)
    {
        controlAccount_TestConfiguration_Tester.Active = false;
        controlAccount_TestConfiguration_Tester.Enabled = false;
        wizard.NextEnabled = true;
    }

    /// <summary>
    /// Returning to the test page from a later page resumes the tester on the existing
    /// configuration without rebuilding it; the tester stays disabled if skipping was chosen.
    /// </summary>
    private void testConfigurationWizardPage_ShowFromBack(object sender, EventArgs e)
    {
        controlAccount_TestConfiguration_Tester.Enabled = !check_TestConfiguration_Skip.Checked;
        controlAccount_TestConfiguration_Tester.Active = true;
    }

    /// <summary>
    /// Builds the whole account on entry from the previous page. The incoming password becomes the
    /// parent identity's secret; SaveSecret is set only when that secret is not clear.
    /// </summary>
    private void testConfigurationWizardPage_ShowFromNext(object sender, EventArgs e)
    {
        Secret<char> secret = Sensitive.From(text_Incoming_Password.Text);
        MailAccountConfiguration mailAccountConfiguration = new(accountName ?? string.Empty, userName ?? string.Empty, accountID, AuthenticationSource.None, 
            new(SecretType.Password, text_Incoming_UserName.Text.Trim(), secret, !Sensitive.IsClear(secret)), true, true, 0);

        // When the outgoing and incoming user names match after trimming, SMTP reuses the parent
        // identity instead of its own credentials; the comparison is case-sensitive.
        var outgoingModel = text_Outgoing_OutgoingUserName.Text.Trim().Equals(text_Incoming_UserName.Text.Trim()) ?
            CredentialsModelTypes.Identity : CredentialsModelTypes.Custom;

        List<IBindableAccountConfiguration> allConfigurations = new();

        // The SMTP entry is rebuilt only if outgoingServer_PropertyChanged cleared the cached one.
        // ActiveSync accounts never get an SMTP entry.
        if (outgoingAccount is null && radio_Incoming_ActiveSync.Checked == false)
        {
            // If parsing fails, for example ":25" or "host:abc", the raw text is used as the host
            // and the port stays -1, so the default 25 applies.
            if (tryParsePort(text_Outgoing_OutgoingServer.Text, out string outgoingServer, out int outgoingServerPort) == false)
            {
                outgoingServer = text_Outgoing_OutgoingServer.Text;
            }

            // Unauthenticated overrides both Identity and Custom chosen above.
            if (check_Outgoing_WithoutAuthentification.Checked == true)
            {
                outgoingModel = CredentialsModelTypes.Unauthenticated;
            }

            Secret<char> smtpSecret = Sensitive.From(text_Outgoing_Password.Text);

            SmtpAccountConfiguration smtpConfiguration =
                new(accountName ?? string.Empty, new(SecretType.Password, text_Outgoing_OutgoingUserName.Text.Trim(), smtpSecret, !Sensitive.IsClear(smtpSecret)), true, 0, 
                    outgoingServer, outgoingServerPort == -1 ? 25 : outgoingServerPort, outgoingServerPort == 465 ? TlsType.SSL2 : TlsType.StartTLS, outgoingModel);

            outgoingAccount = smtpConfiguration;
        }


        // Adding outgoing before incoming fixes the order of entries in the parent's collection.
        if (outgoingAccount != null && radio_Incoming_ActiveSync.Checked == false)
        {
            allConfigurations.Add(outgoingAccount);
        }

        // The incoming entry is rebuilt only after incomingServer_PropertyChanged cleared it. All
        // three protocols share the parent's secret and use the Identity model.
        if (incomingAccount is null)
        {
            // A failed parse keeps the raw text as host and port -1, so the defaults below apply.
            if (tryParsePort(text_Incoming_Server.Text, out string incomingServer, out int incomingServerPort) == false)
            {
                incomingServer = text_Incoming_Server.Text;
            }

            if (radio_Incoming_ActiveSync.Checked == true)
            {
                // The ActiveSync configuration takes no port; any port typed after the host is
                // dropped.
                incomingAccount = new AirSyncAccountConfiguration(accountName ?? String.Empty,
                    new(SecretType.Password, text_Incoming_UserName.Text.Trim(), secret, !Sensitive.IsClear(secret)), true, incomingServer, 0);
            }
            else if (radio_Incoming_POP3.Checked == true)
            {
                // POP3 defaults to 110 when no port is given, and port 995 selects implicit TLS;
                // "pop.host" gives 110 with StartTLS, "pop.host:995" gives 995 with SSL2.
                incomingAccount = new Pop3AccountConfiguration(accountName ?? String.Empty,
                    new(SecretType.Password, text_Incoming_UserName.Text.Trim(), secret, !Sensitive.IsClear(secret)), true, 0, incomingServer, incomingServerPort == -1 ? 110 : incomingServerPort, incomingServerPort == 995 ? TlsType.SSL2 : TlsType.StartTLS, CredentialsModelTypes.Identity, true, 7, true, new NotificationSettingCollection());
            }
            else
            {
                // IMAP defaults to 143, and port 993 selects implicit TLS, mirroring the POP3
                // rule.
                incomingAccount = new ImapAccountConfiguration(accountName ?? String.Empty,
                    new(SecretType.Password, text_Incoming_UserName.Text.Trim(), secret, !Sensitive.IsClear(secret)), true, 0, incomingServer, incomingServerPort == -1 ? 143 : incomingServerPort, incomingServerPort == 993 ? TlsType.SSL2 : TlsType.StartTLS, CredentialsModelTypes.Identity, new NotificationSettingCollection());
            }
        }

        allConfigurations.Add(incomingAccount);

        foreach (var configuration in allConfigurations)
        {
            mailAccountConfiguration.AccountConfigurations.Add(configuration);
        }

        // Each protocol entry records the UID of the parent it was added to.
        allConfigurations.ForEach(a => a.BindingConfigurationUID = mailAccountConfiguration.ConfigurationUID);
        newAccountConfiguration = mailAccountConfiguration;

        // A non-null result means an OAuth flow ran; the wizard then moves forward on success or
        // back on failure. The move is posted through BeginInvoke, so the page change happens
        // after this ShowFromNext handler returns.
        if (EnrichConfigurationWithOAuth(mailAccountConfiguration) is { } authorized)
            Marshalling.SafeBeginInvokeNoCheck(this, authorized ? wizard.Next : wizard.Back);
        else
        {
            // Without OAuth the tester takes this form as its source and Next stays tied to its
            // result or the skip box.
            controlAccount_TestConfiguration_Tester.Source = this;
            controlAccount_TestConfiguration_Tester.Enabled = !check_TestConfiguration_Skip.Checked;
            controlAccount_TestConfiguration_Tester.Active = true;

            testConfiguration_UpdateEnabled();
        }
    }

    /// <summary>
    /// Returns null when no provider applies or no OAuth helper exists for it, otherwise the
    /// outcome of AuthorizeOAuth. Each provider name is set only when both the incoming host and
    /// the SMTP host match one of the fixed pairs exactly, so any other server combination leaves
    /// the name unchanged.
    /// </summary>
    bool? EnrichConfigurationWithOAuth(MailAccountConfiguration mailAccountConfiguration)
    {
        // Takes the first entry of each protocol type; a missing type is null and makes its pair
        // checks fail.
        Pop3AccountConfiguration? pop3Config = mailAccountConfiguration.AccountConfigurations.OfType<Pop3AccountConfiguration>().FirstOrDefault();
        ImapAccountConfiguration? imapConfig = mailAccountConfiguration.AccountConfigurations.OfType<ImapAccountConfiguration>().FirstOrDefault();
        SmtpAccountConfiguration? smtpConfig = mailAccountConfiguration.AccountConfigurations.OfType<SmtpAccountConfiguration>().FirstOrDefault();
        if (pop3Config is not null && pop3Config.Host == "outlook.office365.com" &&
            smtpConfig is not null && smtpConfig.Host == "smtp-mail.outlook.com")
        {
            mailAccountConfiguration.ProviderName = "Microsoft Online POP3";
        }
        if (imapConfig is not null && imapConfig.Host == "outlook.office365.com" &&
            smtpConfig is not null && smtpConfig.Host == "smtp-mail.outlook.com")
        {
            mailAccountConfiguration.ProviderName = "Microsoft Online IMAP";
        }
        if (pop3Config is not null && pop3Config.Host == "pop.gmail.com" &&
            smtpConfig is not null && smtpConfig.Host == "smtp.gmail.com")
        {
            mailAccountConfiguration.ProviderName = "Gmail";
            // For this pair the POP3 entry is forced to port 995 with implicit TLS whatever was
            // typed.
            pop3Config.Port = 995;
            pop3Config.SSL = TlsType.SSL2;
        }

        // The helper created here is stored in the oauthHelper field, which AuthorizeOAuth uses.
        if (string.IsNullOrWhiteSpace(mailAccountConfiguration.ProviderName) == false)
        {
            // Email service needs specific authorization and setting values
            if (OAuthHelper.TryCreate(mailAccountConfiguration.ProviderName, out oauthHelper))
            {
                return AuthorizeOAuth(mailAccountConfiguration);
            }
            else
            {
                // Clearing the name keeps an unsupported provider from being recorded on the
                // account.
                mailAccountConfiguration.ProviderName = string.Empty;
            }
        }

        return null;
    }

    /// <summary>
    /// Checking skip disables the tester and lets Next be enabled whatever the test result is.
    /// </summary>
    private void check_TestConfiguration_Skip_CheckedChanged(object sender, EventArgs e)
    {
        controlAccount_TestConfiguration_Tester.Enabled = !check_TestConfiguration_Skip.Checked;
        testConfiguration_UpdateNextState();
    }

    private void testConfiguration_UpdateNextState()
    {
        testConfiguration_UpdateEnabled();
    }

    private void controlAccount_TestConfiguration_Tester_AllOkChanged(object sender, EventArgs e)
    {
        testConfiguration_UpdateEnabled();
    }

    /// <summary>
    /// Next is enabled only when testing is skipped or the tester reports that every check passed.
    /// </summary>
    void testConfiguration_UpdateEnabled() => wizard.NextEnabled = check_TestConfiguration_Skip.Checked == true || controlAccount_TestConfiguration_Tester.AllOk == true;

    /// <summary>
    /// An identity edit by the user discards the whole assembled account; during ApplyChanges the
    /// flag keeps it. Listeners of AccountChanged are notified in both cases.
    /// </summary>
    private void identity_PropertyChanged(object sender, EventArgs e)
    {
        if (updatingSettings == false)
        {
            newAccountConfiguration = null;
        }

        OnTestAccountChanged(e);
    }

    /// <summary>
    /// Clearing only the cached incoming entry makes the next test-page visit rebuild it while
    /// reusing the outgoing one.
    /// </summary>
    private void incomingServer_PropertyChanged(object sender, EventArgs e)
    {
        if (updatingSettings == false)
        {
            incomingAccount = null;
        }

        OnTestAccountChanged(e);
    }

    /// <summary>
    /// Same as the incoming handler, for the cached SMTP entry.
    /// </summary>
    private void outgoingServer_PropertyChanged(object sender, EventArgs e)
    {
        if (updatingSettings == false)
        {
            outgoingAccount = null;
        }

        OnTestAccountChanged(e);
    }

    /// <summary>
    /// Copying the delegate to a local before invoking means a listener removed in between cannot
    /// leave a null reference at the call.
    /// </summary>
    protected virtual void OnTestAccountChanged(EventArgs e)
    {
        EventHandler? handler = AccountChanged;
        handler?.Invoke(this, e);
    }

    public event EventHandler? AccountChanged;

    /// <summary>
    /// Fills the wizard fields from an existing mail account and adopts it as the current
    /// configuration. The cast requires a MailAccountConfiguration. Setting updatingSettings first
    /// stops the change handlers from clearing cached entries while the fields are set.
    /// </summary>
    public void ApplyChanges(IAccountConfiguration accountConfiguration)
    {
        updatingSettings = true;

        MailAccountConfiguration mailAccountConfiguration = (MailAccountConfiguration)accountConfiguration;
        foreach (IAccountConfiguration protocolConfiguration in mailAccountConfiguration.AccountConfigurations)
        {
            if (protocolConfiguration is ImapAccountConfiguration imapConfiguration)
            {
                radio_Incoming_IMAP.Checked = true;
                // The port is shown only when it differs from the default, so "imap.host" with
                // port 143 round-trips through tryParsePort as port -1 and back to 143.
                text_Incoming_Server.Text = imapConfiguration.Host + (imapConfiguration.Port == 143 ? string.Empty : $":{imapConfiguration.Port}");

                // Custom and Unauthenticated read the protocol entry's own credentials; Identity
                // reads the parent's. A password is filled only when the secret was saved,
                // otherwise the box is emptied.
                switch (imapConfiguration.AccountCredentialsModel)
                {
                    case CredentialsModelTypes.Custom:
                    case CredentialsModelTypes.Unauthenticated:
                        text_Incoming_UserName.Text = imapConfiguration.Credentials.Username;
                        text_Incoming_Password.Text = imapConfiguration.Credentials.SaveSecret ? Sensitive.Reveal(imapConfiguration.Credentials.Secret) : string.Empty;
                        break;
                    case CredentialsModelTypes.Identity:
                        text_Incoming_UserName.Text = mailAccountConfiguration.Credentials.Username;
                        text_Incoming_Password.Text = mailAccountConfiguration.Credentials.SaveSecret ? Sensitive.Reveal(mailAccountConfiguration.Credentials.Secret) : string.Empty;
                        break;
                    default:
                        // Any other credentials model is rejected with an exception.
                        throw new NotImplementedException();
                }
            }

            // This is a separate check rather than an else, so if both incoming types are present
            // the last one enumerated decides the radio button and server text.
            if (protocolConfiguration is Pop3AccountConfiguration pop3Configuration)
            {
                radio_Incoming_POP3.Checked = true;
                text_Incoming_Server.Text = pop3Configuration.Host + (pop3Configuration.Port == 110 ? string.Empty : $":{pop3Configuration.Port}");

                switch (pop3Configuration.AccountCredentialsModel)
                {
                    case CredentialsModelTypes.Custom:
                    case CredentialsModelTypes.Unauthenticated:
                        text_Incoming_UserName.Text = pop3Configuration.Credentials.Username;
                        text_Incoming_Password.Text = pop3Configuration.Credentials.SaveSecret ? Sensitive.Reveal(pop3Configuration.Credentials.Secret) : string.Empty;
                        break;
                    case CredentialsModelTypes.Identity:
                        text_Incoming_UserName.Text = mailAccountConfiguration.Credentials.Username;
                        text_Incoming_Password.Text = mailAccountConfiguration.Credentials.SaveSecret ? Sensitive.Reveal(mailAccountConfiguration.Credentials.Secret) : string.Empty;
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }

            if (protocolConfiguration is SmtpAccountConfiguration smtpConfiguration)
            {
                // SMTP omits the port only when it is 25; "smtp.host:465" is shown with its port.
                text_Outgoing_OutgoingServer.Text = smtpConfiguration.Host + (smtpConfiguration.Port == 25 ? string.Empty : $":{smtpConfiguration.Port}");

                switch (smtpConfiguration.AccountCredentialsModel)
                {
                    // The without-authentication box is set from the model, which also enables or
                    // disables the user and password boxes through its CheckedChanged handler.
                    case CredentialsModelTypes.Unauthenticated:
                        text_Outgoing_OutgoingUserName.Text = smtpConfiguration.Credentials.Username;
                        text_Outgoing_Password.Text = smtpConfiguration.Credentials.SaveSecret ? Sensitive.Reveal(smtpConfiguration.Credentials.Secret) : string.Empty;
                        check_Outgoing_WithoutAuthentification.Checked = true;
                        break;
                    case CredentialsModelTypes.Custom:
                        text_Outgoing_OutgoingUserName.Text = smtpConfiguration.Credentials.Username;
                        text_Outgoing_Password.Text = smtpConfiguration.Credentials.SaveSecret ? Sensitive.Reveal(smtpConfiguration.Credentials.Secret) : string.Empty;
                        check_Outgoing_WithoutAuthentification.Checked = false;
                        break;
                    case CredentialsModelTypes.Identity:
                        text_Outgoing_OutgoingUserName.Text = mailAccountConfiguration.Credentials.Username;
                        text_Outgoing_Password.Text = mailAccountConfiguration.Credentials.SaveSecret ? Sensitive.Reveal(mailAccountConfiguration.Credentials.Secret) : string.Empty;
                        check_Outgoing_WithoutAuthentification.Checked = false;
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        // Rebinds every bindable entry to this account's UID so each entry points to the adopted
        // parent.
        foreach (var configuration in ((MailAccountConfiguration)accountConfiguration).AccountConfigurations)
        {
            if (configuration is IBindableAccountConfiguration bindableConfiguration)
            {
                bindableConfiguration.BindingConfigurationUID = accountConfiguration.ConfigurationUID;
            }
        }

        newAccountConfiguration = accountConfiguration;

        updatingSettings = false;
    }

    /// <summary>
    /// Appends two CalDAV entries built from the two DAV panels and binds them to the current
    /// account; a current account must already exist. Each entry is enabled only when its panel's
    /// URL is not empty.
    /// </summary>
    void SetupAdditionalOxAccounts()
    {
        List<IBindableAccountConfiguration> allConfigurations = new();

        Secret<char> calSecret = Sensitive.From(calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly.Password);

        var additionalAccount = new CalDavAccountConfiguration(accountName ?? String.Empty,
            new(SecretType.Password, calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly.Login, calSecret,
                !Sensitive.IsClear(calSecret)), calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly.Url.NotNullOrEmpty(), calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly.Url);

        // Clears the Calendar option bit on the entry built from the first panel.
        additionalAccount.DavOptionsMask &= ~DavOptions.Calendar;
        allConfigurations.Add(additionalAccount);

        Secret<char> cardSecret = Sensitive.From(calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Password);
        var cardAccount = new CalDavAccountConfiguration(accountName ?? String.Empty,
            new(SecretType.Password, calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Login, cardSecret,
                !Sensitive.IsClear(cardSecret)), calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Url.NotNullOrEmpty(), calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Url);

        // Clears the CardDav option bit on the entry built from the second panel.
        cardAccount.DavOptionsMask &= ~DavOptions.CardDav;
        allConfigurations.Add(cardAccount);
        
        foreach (var configuration in allConfigurations)
        {
            ((IBindingAccountConfiguration)newAccountConfiguration!).AccountConfigurations.Add(configuration);
        }
        allConfigurations.ForEach(a => a.BindingConfigurationUID = newAccountConfiguration!.ConfigurationUID);
    }

    /// <summary>
    /// Removes every CalDAV entry from the current account and leaves the other protocol entries
    /// untouched.
    /// </summary>
    void DropAdditionalOxAccounts()
    {
        // The entries are gathered first and removed afterwards, because removing them inside the
        // first loop would change the collection being enumerated.
        List<IAccountConfiguration> oxConfigurations = new();
        foreach (var c in ((IBindingAccountConfiguration)newAccountConfiguration!).AccountConfigurations)
        {
            if (c is CalDavAccountConfiguration)
            {
                oxConfigurations.Add(c);
            }
        }

        foreach (var c in oxConfigurations)
        {
             ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations.Remove(c);
        }
    }

    /// <summary>
    /// Disables both SMTP credential boxes while authentication is turned off.
    /// </summary>
    private void check_Outgoing_WithoutAuthentification_CheckedChanged(object sender, EventArgs e)
    {
        text_Outgoing_OutgoingUserName.Enabled = text_Outgoing_Password.Enabled = !check_Outgoing_WithoutAuthentification.Checked;
    }

    /// <summary>
    /// Splits "host:port" at the first colon. Both parts are trimmed, so "mail.host : 587" gives
    /// "mail.host" and 587 and returns true. Text with no colon returns true with the whole text as
    /// host and port -1. A leading colon or a non-numeric port returns false with a null host.
    /// </summary>
    private bool tryParsePort(string url, [NotNullWhen(true)] out string? serverName, out int port)
    {
        url = url.Trim();

        int index = url.IndexOf(':');
        if (index > 0)
        {
            if (int.TryParse(url.Substring(index + 1).Trim(), out int localPort))
            {
                // Only a positive port is accepted as an explicit port.
                if (localPort > 0)
                {
                    port = localPort;
                    serverName = url.Substring(0, index).Trim();
                    return true;
                }
            }
            else
            {
                serverName = null;
                port = -1;
                return false;
            }
        }
        else if (index == 0)
        {
            serverName = null;
            port = -1;
            return false;
        }

        serverName = url;
        port = -1;
        return true;
    }
}
