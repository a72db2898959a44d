/*
 * Builds the wizard's page sequence for each setup path and handles the identity, incoming and
 * outgoing server pages of account setup. setWizardPages trims the page list back to the page
 * where the user made a choice, using clearPages, and then appends the pages of the chosen path.
 * panelLeft_Paint reads that list to draw numbered phase steps, and it is repainted on every page
 * activation. The identity page stores the entered address in accountID, checks it, starts an
 * avatar lookup and, for specific providers, builds newAccountConfiguration from the provider XML
 * with the typed password. The incoming page offers suggestions built from accountID, checks
 * server and user, and copies its values into empty outgoing fields.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using static MailClient.Accounts.AutoDiscover.DesktopAutoDiscover;
using MailClient.Accounts.AutoDiscover.Xml;
using MailClient.Accounts.Mail;
using MailClient.Avatar;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Licensing;
using MailClient.Mail;
using MailClient.Protocols;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.Imap;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Smtp;
using MailClient.Protocols.Teams;
using MailClient.Settings;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Wizard;
using Microsoft.Extensions.DependencyInjection;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Security.CertificateStorage;
using MessageBox = MailClient.Common.UI.MessageBox;

#endregion

namespace MailClient.UI.Forms
{
    public partial class wizardInitial : BorderlessBaseForm, IAccountConfigurationSource
    {
        /// <summary>
        /// Rebuilds the tail of wizard.Pages for the path named by type. Most cases call clearPages
        /// with the page where the choice was made, so that page and the ones before it stay and
        /// everything after it goes. "migration", "accountTypeWithTheme" and "welcome" clear the
        /// whole list. An unmatched type changes nothing, because there is no default case.
        /// Example: "mail" after the account type page gives account type, identity, incoming,
        /// outgoing, test, details, the four PGP pages, then finish.
        /// </summary>
        private void setWizardPages(string type)
        {
            // The PGP chain is appended as a block by the account paths. pgpCreate, pgpImport and
            // pgpSkip later trim back to pgpWizardPage and append only what that choice needs.
            var paginationPages = new[] { pgpWizardPage, pgpCreateWizardPage, pgpSaveWizardPage, pgpShareWizardPage };
            var smtpPages = new[] { incomingServerWizardPage, outgoingServerWizardPage };

            switch (type)
            {
                case "migration":
                    wizard.Pages.Clear();

                    // The migration-with-what's-new flow starts with the welcome page alone.
                    // welcomeCustom or welcomeStandard then adds the pages that follow it.
                    if (wizardType == WizardType.MigrationWithWhatsNew)
                    {
                        wizard.Pages.Add(wizardPage_Welcome);
                    }
                    else
                    {
                        wizard.Pages.Add(themeWizardPage);
                        wizard.Pages.Add(migrationWizardPage);
                    }
                    break;

                case "accountTypeWithTheme":
                    wizard.Pages.Clear();

                    if (wizardType == WizardType.MigrationWithWhatsNew)
                    {
                        wizard.Pages.Add(wizardPage_Welcome);
                    }
                    else
                    {
                        wizard.Pages.Add(themeWizardPage);
                        wizard.Pages.Add(accountTypeWizardPage);
                    }
                    break;

                case "accountType":
                    // Keeps everything up to and including the migration page. If that page is not
                    // in the list, clearPages removes every page, and only the account type page
                    // remains.
                    clearPages(migrationWizardPage);
                    wizard.Pages.Add(accountTypeWizardPage);
                    break;

                case "accountsMigration":
                    // Unlike the other cases, this one also removes the account type page itself
                    // when it is present. The accounts migration page then directly follows what
                    // came before it.
                    if (wizard.Pages.Contains(accountTypeWizardPage))
                    {
                        clearPages(accountTypeWizardPage);
                        wizard.Pages.Remove(accountTypeWizardPage);
                    }
                    wizard.Pages.Add(accountsMigrationWizardPage);
                    break;

                case "betterConfiguration":
                    // Appends to whatever pages are already present, without trimming first.
                    wizard.Pages.Add(betterConfigurationWizardPage);
                    break;

                case "calDav":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(calDavWizardPage);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "exchange":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(exchangeWizardPage);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.AddRange(paginationPages);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "mail":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(identityWizardPage);
                    wizard.Pages.AddRange(smtpPages);
                    wizard.Pages.Add(testConfigurationWizardPage);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.AddRange(paginationPages);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case OxAccount:
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(identityWizardPage);
                    wizard.Pages.AddRange(smtpPages);
                    wizard.Pages.Add(calDavOnlyWizardPage);
                    wizard.Pages.Add(cardDavOnlyWizardPage);
                    wizard.Pages.Add(oxAppSuiteWizardPage);
                    wizard.Pages.Add(testConfigurationWizardPage);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.AddRange(paginationPages);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "mailnoidentity":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.AddRange(smtpPages);
                    wizard.Pages.Add(testConfigurationWizardPage);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.AddRange(paginationPages);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "mailspecificprovider":
                case "specificprovider":
                case "autodiscover":
                    clearPages(accountTypeWizardPage);
                    // The three shared cases differ in two pages. Both provider variants get the
                    // identity page, while autodiscover does not. The "mailspecificprovider" and
                    // "autodiscover" variants get the PGP chain, while plain "specificprovider"
                    // does not.
                    if (type == "specificprovider" || type == "mailspecificprovider")
                    {
                        wizard.Pages.Add(identityWizardPage);
                    }

                    wizard.Pages.Add(accountDetailsWizardPage);
                    if (type == "mailspecificprovider" || type == "autodiscover")
                    {
                        wizard.Pages.AddRange(paginationPages);
                    }
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "mailspecificproviderwithoutsmtp":
                case "autodiscoverwithoutsmtp":
                    clearPages(accountTypeWizardPage);
                    if (type == "mailspecificproviderwithoutsmtp")
                    {
                        wizard.Pages.Add(identityWizardPage);
                    }
                    // These variants insert only the outgoing server page, not the incoming one.
                    // The user supplies just the sending server on this path.
                    wizard.Pages.Add(outgoingServerWizardPage);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.AddRange(paginationPages);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "jabber":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(jabberWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "jabberexisting":
                    // Both Jabber branches trim back to jabberWizardPage. Switching between
                    // existing and new account therefore replaces the other branch's pages instead
                    // of stacking them.
                    clearPages(jabberWizardPage);
                    wizard.Pages.Add(jabberWizardPageUseExisting);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "jabbernew":
                    clearPages(jabberWizardPage);
                    wizard.Pages.Add(jabberWizardPageRegisterNewAccount);
                    wizard.Pages.Add(jabberWizardPageRegisterForm);
                    wizard.Pages.Add(accountDetailsWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "pgpCreate":
                    clearPages(pgpWizardPage);
                    wizard.Pages.Add(pgpCreateWizardPage);
                    wizard.Pages.Add(pgpSaveWizardPage);

                    // The share page is added only while the certificate storage service reports
                    // IsEnabled. Otherwise the chain goes straight from save to finish.
                    if (Program.KeybookCertificateStorageService.IsEnabled)
                    {
                        wizard.Pages.Add(pgpShareWizardPage);
                    }
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "pgpImport":
                    clearPages(pgpWizardPage);
                    if (Program.KeybookCertificateStorageService.IsEnabled)
                    {
                       wizard.Pages.Add(pgpShareWizardPage);
                    }
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "pgpSkip":
                    clearPages(pgpWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "slack":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(slackWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    // Sets the Slack page's background to the active theme's form background each
                    // time this path is chosen.
                    slackWizardPage.BackColor = ThemeManager.Instance.GetActiveTheme(this).FormBackground;
                    break;

                case "teams":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(teamsWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;

                case "rocket.chat":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(rocketChatWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;
                    
                case "teamchat":
                    clearPages(accountTypeWizardPage);
                    wizard.Pages.Add(teamChatWizardPage);
                    wizard.Pages.Add(finishWizardPage);
                    break;
                    
                case "welcome":
                    wizard.Pages.Clear();
                    wizard.Pages.Add(wizardPage_Welcome);
                    break;

                case "welcomeCustom":
                    // For the WhatsNew type, the feature pages are shown and then the what's-new
                    // page. Otherwise a full tour runs, ending with either the migration page or
                    // the account type page depending on someMigration.
                    clearPages(wizardPage_Welcome);

                    if (wizardType == WizardType.WhatsNew)
                    {
                        wizard.Pages.Add(wizardPage_Categories);
                        wizard.Pages.Add(wizardPage_Badges);
                        wizard.Pages.Add(wizardPage_AI);
                        wizard.Pages.Add(wizardPage_WhatsNew);
                    }
                    else
                    {
                        wizard.Pages.Add(themeWizardPage);
                        wizard.Pages.Add(wizardPage_Layout);
                        wizard.Pages.Add(wizardPage_Conversations);
                        wizard.Pages.Add(wizardPage_Categories);
                        wizard.Pages.Add(wizardPage_Badges);
                        wizard.Pages.Add(wizardPage_AI);
                        wizard.Pages.Add(someMigration ? migrationWizardPage : accountTypeWizardPage);
                    }
                    break;

                case "welcomeStandard":
                    // Like welcomeCustom but shorter. WhatsNew shows only the what's-new page, and
                    // the other types get the theme page plus the migration or account type page.
                    clearPages(wizardPage_Welcome);

                    if (wizardType == WizardType.WhatsNew)
                    {
                        wizard.Pages.Add(wizardPage_WhatsNew);
                    }
                    else
                    {
                        wizard.Pages.Add(themeWizardPage);
                        wizard.Pages.Add(someMigration ? migrationWizardPage : accountTypeWizardPage);
                    }
                    break;
            }
        }

        /// <summary>
        /// Walks the list from the end, removing each page until it reaches clearFrom, which stays.
        /// Example: [theme, accountType, identity, incoming] with clearFrom accountType removes
        /// incoming, then identity, and stops. If clearFrom is absent, the loop runs to index 0 and
        /// empties the list.
        /// </summary>
        private void clearPages(WizardPage clearFrom)
        {
            for (int i = wizard.Pages.Count - 1; i >= 0; i--)
            {
                if (wizard.Pages[i] == clearFrom)
                {
                    break;
                }
                wizard.Pages.RemoveAt(i);
            }
        }

        private void panelLeft_Paint(object sender, PaintEventArgs e)
        {
            // border
            using (var brush = new LinearGradientBrush(panelLeft.ClientRectangle,
                       panelLeft.BackColor, ThemeManager.Instance.GetActiveTheme(this).LightLine,
                       LinearGradientMode.Vertical))
            {
                // The gradient stays at the panel color at the top, reaches 80% of the way to
                // LightLine at mid-height, and reaches LightLine at the bottom.
                var blend = new Blend
                {
                    Factors=new[] { 0f, 0.8f, 1.0f },
                    Positions = new[] { 0f, 0.5f, 1.0f }
                };
                brush.Blend = blend;
                // Only a 1-pixel-wide strip at the panel's right edge is filled, so the gradient
                // shows as a fading separator line.
                Rectangle rect = new(panelLeft.Width-1, 0, 1, panelLeft.Height);
                e.Graphics.FillRectangle(brush, rect);
            }

            // Margin, spacing and icon size are scaled with the form's scale factor, so the step
            // list keeps its proportions at other display scalings.
            SizeF scale = ScaleUtils.GetScaleFactor(this);
            int margin = ScaleUtils.Scale(scale, 14);
            int spacing = ScaleUtils.Scale(scale, 7);

            // Steps count only the pages after the account type page. If that page is missing,
            // IndexOf gives -1 and the loop starts at index 0, so every page counts.
            int wizardPagesStart = wizard.Pages.IndexOf(accountTypeWizardPage);

            Size itemSize = ScaleUtils.Scale(scale, new Size(28, 28));
            // The first icon sits one margin below the wizard's top, converted into panelLeft's
            // coordinates by subtracting the panel's Top.
            Rectangle rectIcon = new Rectangle(margin, wizard.Top - panelLeft.Top + margin, itemSize.Width, itemSize.Height);
            Rectangle rectText =
                new Rectangle(margin + itemSize.Width + 4, rectIcon.Top, panelLeft.Width - margin - 4 - itemSize.Width, itemSize.Height);

            Color inactiveLineColor = Color.FromArgb(180, 180, 180);
            var phaseGroupTitles = new List<string>();
            string currentGroupTitle = string.Empty;
            int activeGroupIndex = -1;
            // Merges consecutive pages that share a Description into one step. Pages with an empty
            // description are skipped without ending the current group. Example: descriptions A,
            // A, S, empty, S give steps [A, S]. A, S, A gives three steps, because only a change
            // from the previous title starts a new one.
            for (int i = wizardPagesStart + 1; i < wizard.Pages.Count; i++)
            {
                WizardPage page = wizard.Pages[i];
                string description = page.Description;

                if (!string.IsNullOrEmpty(description))
                {
                    if (currentGroupTitle != description)
                    {
                        phaseGroupTitles.Add(description);
                    }

                    if (wizard.Page == page)
                    {
                        // The highlighted step is the group holding the current page. If the
                        // current page has no description or lies before the counted range, the
                        // index stays -1 and no step is highlighted.
                        activeGroupIndex = phaseGroupTitles.Count - 1;
                    }

                    currentGroupTitle = description;
                }
            }

            int j = 0;
            foreach (string group in phaseGroupTitles)
            {
                bool active = activeGroupIndex == j;
                // The previous smoothing mode is saved and restored, so antialiasing applies only
                // to the ring and not to the text drawn after it.
                var prev = e.Graphics.SmoothingMode;
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (var pen = new Pen(active ? this.ForeColor : inactiveLineColor, 2.0f))
                {
                    e.Graphics.DrawEllipse(pen, rectIcon);
                }
                e.Graphics.SmoothingMode = prev;

                // Step numbers are 1-based, taken from the loop counter j.
                TextRendererEx.DrawText(e.Graphics, (j + 1).ToString(),
                    leftPanelBoldFont, rectIcon, active ? this.ForeColor : inactiveLineColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);

                TextRendererEx.DrawText(e.Graphics, group,
                    leftPanelFont, rectText, active ? this.ForeColor : inactiveLineColor, TextFormatFlags.VerticalCenter);

                // Each step moves down by the scaled icon height plus the scaled spacing, so icon
                // and caption rows stay aligned.
                rectIcon.Y += (itemSize.Height + spacing);
                rectText.Y += (itemSize.Height + spacing);
                j++;
            }
        }

        private void wizard_PageActivated(object sender, EventArgs e)
        {
            // The highlighted step depends on wizard.Page, so the panel is repainted on every page
            // change. On the Rocket.Chat page, the Next button state is also re-evaluated.
            panelLeft.Invalidate();
            if (wizard.Page == rocketChatWizardPage)
            {
                UpdateRocketChatNextEnabled();
            }
        }

        private void controlOptionSelector_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on an option both selects it and moves on, the same as pressing Next.
            wizard.Next();
        }

        #region Identity wizardPage
        private void AvatarManager_AvatarUpdated(object sender, AvatarUpdatedEventArgs e)
        {
            // Only updates whose address list includes the current accountID are taken. The image
            // replaces avatarAccountLookup through SafeInvoke.
            if (accountID != null && e.Emails.Contains(accountID))
            {
                this.SafeInvoke(() =>
                {
                    avatarAccountLookup = e.GetImage();
                });
            }
        }

        private void linkLabel_ChangeAvatar_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            controlChooseAccountAvatar.LoadAvatar(accountID);
        }

        private void controlChooseAccountAvatar_AvatarChanged(object sender, EventArgs e)
        {
            // Records that the user picked an avatar in the chooser, separately from the looked-up
            // avatarAccountLookup.
            avatarChanged = true;
        }
        #endregion
        #region Wizard Setup

        /// <summary>
        /// Every mode except HideWholePanel shows the panel, and none of them changes anything else
        /// here. An unlisted mode throws NotSupportedException.
        /// </summary>
        private void setLeftPanel(LeftPanelMode type)
        {
            switch (type)
            {
                case LeftPanelMode.Mail:
                    panelLeft.Visible = true;
                    break;

                case LeftPanelMode.Calendar:
                    panelLeft.Visible = true;
                    break;

                case LeftPanelMode.Contact:
                    panelLeft.Visible = true;
                    break;

                case LeftPanelMode.Chat:
                    panelLeft.Visible = true;
                    break;
                case LeftPanelMode.HideWholePanel:
                    panelLeft.Visible = false;
                    break;

                case LeftPanelMode.HideImage:
                    panelLeft.Visible = true;
                    break;

                default:
                    throw new NotSupportedException();
            }

            if (panelLeft.Visible)
            {
                // A visible panel is placed just below the header and sized to the current page's
                // height minus one. This needs wizard.Page to be set.
                panelLeft.Top = HeaderHeight + 1;
                panelLeft.Height = wizard.Page.Height - 1;
            }
        }
        #endregion Wizard Setup

        #region Identity wizardPage

        private void identityWizardPageLoadData()
        {
            bool usernameProvider = false;
            if (accountType == AccountType.SpecificProvider)
            {
                // CalDav specific providers get the generic login caption. Other providers have
                // their name inserted into the caption.
                label_Identity_EnterLoginInfo.Text = (specificProviderType == MailClient.AccountType.CalDav) ?
                    Resources.UI.Forms.EnterLoginInformation :
                    String.Format(Resources.UI.Forms.EnterLoginInformationFor, GetProviderName(providerXml, specificProviderType));
                // The one provider compared by name here logs in with a user name, so the field
                // label switches from email address to user name.
                usernameProvider = providerXml.Name == "Fruux";
            }
            else
            {
                label_Identity_EnterLoginInfo.Text = Resources.UI.Forms.EnterEmailAddress;
            }

            text_Identity_Email.Text = accountID ?? String.Empty;
            label_Identity.Text = usernameProvider ? Resources.UI.Forms.UserName : Resources.UI.Forms.EmailAddress;
            // The password row shows only for specific providers without an OAuth helper. Other
            // paths collect the password on later pages or through OAuth.
            label_Identity_Password.Visible = text_Identity_Password.Visible = accountType == AccountType.SpecificProvider && oauthHelper == null;
        }

        private void identityWizardPageSaveData()
        {
            // Stores the trimmed text, so accountID never carries leading or trailing spaces from
            // the box.
            accountID = text_Identity_Email.Text.Trim();
        }

        private void identityWizardPage_ShowFromBack(object sender, EventArgs e)
        {
            identityWizardPageLoadData();
        }

        private void identityWizardPage_ShowFromNext(object sender, EventArgs e)
        {
            identityWizardPageLoadData();
        }

        private void identityWizardPage_CloseFromBack(object sender, PageEventArgs e)
        {
            // Going back also saves, so the entered address is still there when the user returns
            // to this page.
            identityWizardPageSaveData();
        }

        private void prepareAutocomplete()
        {
            int k = accountID == null ? -1 : accountID.LastIndexOf('@');
            if (k < 0)
            {
                return;
            }

            string l = accountID.Substring(0, k);
            string d = accountID.Substring(k + 1);

            // Runs only when userName is null or empty, so it leaves the incoming user box blank.
            // incomingServerWizardPage_ShowFromNext then fills a blank box with the entered
            // address.
            if (string.IsNullOrEmpty(userName))
            {
                text_Incoming_UserName.Text = userName?.Trim() ?? string.Empty;
            }

            text_Incoming_UserName.SuggestionSource = new[] {
                    new ControlTextSuggestionTextBox.TextSuggestion(l),
                    new ControlTextSuggestionTextBox.TextSuggestion(text_Identity_Email.Text)
                };
            // With domain d = "example.org", the incoming server suggestions are example.org,
            // mail.example.org, pop3.example.org and imap.example.org. The outgoing server
            // suggestions are the bare domain, mail. and smtp.
            text_Incoming_Server.SuggestionSource = new[] {
                    new ControlTextSuggestionTextBox.TextSuggestion(d),
                    new ControlTextSuggestionTextBox.TextSuggestion("mail."+d),
                    new ControlTextSuggestionTextBox.TextSuggestion("pop3."+d),
                    new ControlTextSuggestionTextBox.TextSuggestion("imap."+d)
                };
            text_Outgoing_OutgoingServer.SuggestionSource = new[] {
                    new ControlTextSuggestionTextBox.TextSuggestion(d),
                    new ControlTextSuggestionTextBox.TextSuggestion("mail."+d),
                    new ControlTextSuggestionTextBox.TextSuggestion("smtp."+d)
                };
        }

        /// <summary>
        /// Validates the identity entry before moving on, and on failure sets e.Page back to this
        /// page. For specific providers it then builds the pending account configuration.
        /// </summary>
        private void identityWizardPage_CloseFromNext(object sender, PageEventArgs e)
        {
            identityWizardPageSaveData();

            // Cleared first so that a configuration built on an earlier pass is never reused. Only
            // the specific-provider branch below rebuilds it.
            newAccountConfiguration = null;

            MailAddress address = null;
            var usernameProvider = false;
            if (accountType == AccountType.SpecificProvider)
            {
                usernameProvider = providerXml.Name == "Fruux";
                //If just part of email address is provided and provider Xml has Match element & Match has Domain element with the the value of domain in the element.
                //Then create the emial address from accountId and provider's Xml.
                if (!string.IsNullOrEmpty(accountID?.Trim()) && !accountID.Contains('@') && providerXml.Match != null &&
                    providerXml.Match.Domain != null && providerXml.Match.Domain.Length == 1)
                {
                    var completeEmail = $"{accountID}@{providerXml.Match.Domain[0]}";
                    if (MailAddress.TryCreate(completeEmail, out address))
                    {
                        accountID = completeEmail;
                        identityWizardPageLoadData();
                    }
                }
            }

            if (!usernameProvider)
            {
                // Every path except the user-name provider needs an address that parses and is not
                // MailAddress.Invalid. Otherwise the wizard stays here and focuses the email box.
                if (!MailAddress.TryCreate(accountID, out address) || address.CompareAddress(MailAddress.Invalid) == 0)
                {
                    MessageBox.Show(Resources.UI.Forms.PleaseEnterValidEmail, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Page = identityWizardPage;
                    ActiveControl = text_Identity_Email;
                    return;
                }
            }

            startAvatarLookup();

            // When the address differs from the last one seen, the incoming and outgoing user
            // names are cleared so they are refilled from the new address. The new address is then
            // remembered.
            if (!text_Identity_Email.Text.Trim().Equals(identityWizardPage_LastIdentityEmailAddress?.Trim()))
            {
                text_Incoming_UserName.Text = string.Empty;
                text_Outgoing_OutgoingUserName.Text = string.Empty;
                identityWizardPage_LastIdentityEmailAddress = text_Identity_Email.Text.Trim();
            }

            note = null;
            // userName receives the default display name from getDefaultUserName, not a login
            // name.
            userName = getDefaultUserName();

            if (accountType == AccountType.SpecificProvider)
            {
                // address is still null on the user-name provider path. In that case an accountID
                // that does not parse is replaced by MailAddress.Invalid's address.
                if (address == null)
                {
                    if (accountID == null || !MailAddress.TryCreate(accountID, out address))
                    {
                        accountID = MailAddress.Invalid.Address;
                    }
                }

                // CreateAccount also returns a note. The typed password is then set on the
                // top-level credentials and on each sub-configuration. The cast requires the
                // result to implement IBindingAccountConfiguration, or an InvalidCastException is
                // thrown.
                newAccountConfiguration = DesktopAutoDiscover.XmlProviderServices.CreateAccount(address ?? MailAddress.CreateFromValid(null, accountID), providerXml, Program.InteractionController, out note);

                newAccountConfiguration.Credentials = newAccountConfiguration.Credentials.SetPassword(text_Identity_Password.Text);
                foreach (var account in ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations)
                {
                    account.Credentials = account.Credentials.SetPassword(text_Identity_Password.Text);
                }

                // A user-name login without '@' names the account after the default display name.
                // Every other login uses accountID.
                if (usernameProvider && !accountID.Contains("@"))
                {
                    accountName = userName;
                }
                else
                {
                    accountName = accountID;
                }
            }
        }

        /// <summary>
        /// Resets the avatar and uses an image only if the lookup already has one and is not still
        /// downloading. A later result can arrive through AvatarManager_AvatarUpdated.
        /// </summary>
        private void startAvatarLookup()
        {
            avatarAccountLookup = null;
            LookupResult query = Program.AvatarManager.TryFindAvatarMaybeAsync(accountID, true);
            if (!query.DownloadInProgress && query.Image != null)
            {
                avatarAccountLookup = query.Image;
            }
        }

        /// <summary>The provider's name for the login caption; its account type where the provider has no name.</summary>
        private static string GetProviderName(ProviderXml provider, MailClient.AccountType providerType)
        {
            return string.IsNullOrEmpty(provider?.Name) ? providerType.ToString() : provider.Name;
        }

        private static bool isMissingSMTP(ProviderXml provider)
        {
            // True when any protocol is IMAP or POP3 and none is SMTP. Example: [IMAP] gives true,
            // [IMAP, SMTP] gives false, and an empty list gives false because Any fails.
            if (provider.Account.Protocol.Any(p => p.Type switch {"IMAP" => true, "POP3" => true, _=> false }) &&
                provider.Account.Protocol.All(p => p.Type != "SMTP"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The same test on built configurations: true only when a POP3 or IMAP configuration
        /// exists and no SMTP configuration does.
        /// </summary>
        private static bool isMissingSMTP(IBindingAccountConfiguration bindingAccountConfiguration)
        {
            var haveSmtp = false;
            var haveReceive = false;

            foreach(var configuration in bindingAccountConfiguration.AccountConfigurations)
            {
                if (configuration is SmtpAccountConfiguration)
                {
                    haveSmtp = true;
                }
                if (configuration is Pop3AccountConfiguration ||
                    configuration is ImapAccountConfiguration)
                {
                    haveReceive = true;
                }
            }

            return haveReceive && !haveSmtp;
        }
        #endregion

        #region Incoming Server wizardPage

        /// <summary>
        /// Tries sources in order: the default local account's display name, then the first mail
        /// account whose address has a name, then the Windows display name, then
        /// Environment.UserName.
        /// </summary>
        private static string getDefaultUserName()
        {
            var defaultAccount = Program.AccountManager.DefaultLocalAccount;
            if (defaultAccount != null)
            {
                // A direct cast, so the default local account's configuration must be a
                // MailAccountConfiguration or an InvalidCastException is thrown.
                var configuration = (MailAccountConfiguration)defaultAccount.Configuration;
                if (!string.IsNullOrEmpty(configuration.EmailAddress.Name))
                    return configuration.EmailAddress.Name;
            }

            foreach (var account in Program.AccountManager.Accounts.OfType<MailAccount>())
            {
                var configuration = account.Configuration as MailAccountConfiguration;
                if (configuration != null)
                {
                    if (!string.IsNullOrEmpty(configuration.EmailAddress.Name))
                        return configuration.EmailAddress.Name;
                }
            }

            // dwUserNameSize is passed by ref. It goes in as the 1024-character buffer size, and
            // on return it holds the size the call reports.
            var szUserName = new StringBuilder(1024);
            uint dwUserNameSize = (uint)szUserName.Capacity;

            if (WinApi.Win32.GetUserNameEx(WinApi.ExtendedNameFormat.NameDisplay, szUserName, ref dwUserNameSize))
            {
                // The result is accepted only when the builder's length equals the reported size.
                // Any mismatch falls back to Environment.UserName.
                if (szUserName.Length != dwUserNameSize)
                    return Environment.UserName;
                else
                    return szUserName.ToString(0, (int)dwUserNameSize);
            }

            var error = Marshal.GetLastWin32Error();
            // On ERROR_MORE_DATA, dwUserNameSize holds the size the call asked for, and the retry
            // allocates exactly that capacity. Any other failure falls through to
            // Environment.UserName.
            if (error == WinApi.Win32.ERROR_MORE_DATA)
            {
                // Retry GetUserNameEx with a larger buffer.
                szUserName = new StringBuilder((int)dwUserNameSize);
                if (WinApi.Win32.GetUserNameEx(WinApi.ExtendedNameFormat.NameDisplay, szUserName, ref dwUserNameSize))
                {
                    if (szUserName.Length != dwUserNameSize)
                        return Environment.UserName;
                    else
                        return szUserName.ToString(0, System.Math.Min(szUserName.Length, (int)dwUserNameSize));
                }
            }

            // Fallback to Environment.UserName.
            return Environment.UserName;
        }

        /// <summary>
        /// Fills the server and user suggestions first. A blank user box then defaults to the
        /// entered email address.
        /// </summary>
        private void incomingServerWizardPage_ShowFromNext(object sender, EventArgs e)
        {
            prepareAutocomplete();

            if (String.IsNullOrWhiteSpace(text_Incoming_UserName.Text))
            {
                text_Incoming_UserName.Text = text_Identity_Email.Text.Trim();
            }
        }

        /// <summary>
        /// Checks in a fixed order: server present, server text accepted by tryParsePort, user
        /// present. Each failure keeps the wizard here via e.Page and focuses the field at fault.
        /// </summary>
        private void incomingServerWizardPage_CloseFromNext(object sender, PageEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(text_Incoming_Server.Text))
            {
                MessageBox.Show(this, Resources.UI.Forms.PleaseEnterIncomingServer, Resources.UI.Forms.InputValidation,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Page = incomingServerWizardPage;
                ActiveControl = text_Incoming_Server;
                return;
            }

            string hostName;
            int port;
            if (!tryParsePort(text_Incoming_Server.Text, out hostName, out port))
            {
                MessageBox.Show(this, Resources.UI.Forms.CannotParseThePortNumber, Resources.UI.Forms.InputValidation,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Page = incomingServerWizardPage;
                ActiveControl = text_Incoming_Server;
                return;
            }

            if (String.IsNullOrWhiteSpace(text_Incoming_UserName.Text))
            {
                MessageBox.Show(this, Resources.UI.Forms.PleaseEnterIncomingUser, Resources.UI.Forms.InputValidation,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Page = incomingServerWizardPage;
                ActiveControl = text_Incoming_UserName;
                return;
            }

            // Blank outgoing fields are copied from the incoming ones, so SMTP defaults to the
            // receiving server and login. The password test uses IsNullOrEmpty, so a
            // whitespace-only outgoing password is kept.
            if (String.IsNullOrWhiteSpace(text_Outgoing_OutgoingServer.Text))
            {
                text_Outgoing_OutgoingServer.Text = text_Incoming_Server.Text.Trim();
            }

            if (String.IsNullOrWhiteSpace(text_Outgoing_OutgoingUserName.Text))
            {
                text_Outgoing_OutgoingUserName.Text = text_Incoming_UserName.Text.Trim();
            }

            if (String.IsNullOrEmpty(text_Outgoing_Password.Text))
            {
                text_Outgoing_Password.Text = text_Incoming_Password.Text;
            }

            // ActiveSync needs no separate sending server, so the outgoing page is skipped and the
            // wizard goes straight to the test page.
            if (radio_Incoming_ActiveSync.Checked)
            {
                e.Page = testConfigurationWizardPage;
            }
        }

        #endregion Incoming Server wizardPage

        #region Outgoing Server wizardPage

        private void outgoingServerWizardPage_ShowFromBack(object sender, EventArgs e)
        {
            // Going back to this page removes the first SMTP sub-configuration from the pending
            // binding configuration and keeps the receiving ones.
            if (newAccountConfiguration is IBindingAccountConfiguration bindingAccountConfiguration)
            {
                var smtpPop = bindingAccountConfiguration.AccountConfigurations.Where((a) => { return a is SmtpAccountConfiguration; }).FirstOrDefault();

                if (smtpPop != null)
                {
                    bindingAccountConfiguration.AccountConfigurations.Remove(smtpPop);
                }
            }

            // For OX accounts, returning here shows the left panel again in Mail mode and resizes
            // it to the current page.
            if (accountType == AccountType.OX)
            {
                setLeftPanel(LeftPanelMode.Mail);
            }
        }
        #endregion
    }
}
