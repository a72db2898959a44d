/*
 * Handles page events for the first-run and migration wizard, which covers Exchange, OX App Suite,
 * theme, PGP keypair, What's New settings and OAuth reauthorization. Show handlers reset or
 * prefill a page's controls. CloseFromNext handlers check the input and write the choices into
 * Program.Settings or form fields. They then either keep the user on the page by pointing e.Page
 * back at it, or pick the next branch by calling setWizardPages with a key such as "pgpCreate" or
 * "welcomeStandard". The PGP pages share certificateForImport: it is cleared on entry, filled by
 * import or creation, and read by the save page. The What's New flow ends with a grid of OAuth
 * accounts needing reauthorization, whose page is added only when that list is non-empty.
 */
using MailClient;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Filters;
using MailClient.Protocols;
using MailClient.Security;
using MailClient.Security.CertificateStorage;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.UI.Controls;
using MailClient.UI.Security;
using MailClient.UI.Wizard;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
    public partial class wizardInitial : BorderlessBaseForm, IAccountConfigurationSource
    {
        #region Exchange

        private void exchangeWizardPage_ShowFromBack(object sender, EventArgs e)
        {
            // Returning to the Exchange page hides the autodiscover button and blanks its status
            // label, so the result of an earlier attempt is not left on screen.
            controlButtonAutodiscover.Visible = false;
            label_Exchange_Autodiscover.Text = string.Empty;
        }

        #endregion

        #region OxAppSuite

        private void oxAppSuiteWizardPage_ShowFromNext(object sender, EventArgs e)
        {
            // Credentials are copied from the CardDAV-only page only when both login and password
            // here are empty. Anything the user already typed on this page is kept, and a login
            // without a password is not overwritten either.
            if (calDavCardDavPanel_oxAppSuiteWizardPage_oxCredentials.Login.IsNullOrEmpty() && calDavCardDavPanel_oxAppSuiteWizardPage_oxCredentials.Password.IsNullOrEmpty())
            {
                calDavCardDavPanel_oxAppSuiteWizardPage_oxCredentials.Login = calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Login;
                calDavCardDavPanel_oxAppSuiteWizardPage_oxCredentials.Password = calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Password;
            }

            // Both entry directions hide the left panel image on this page.
            setLeftPanel(LeftPanelMode.HideImage);
        }

        private void oxAppSuiteWizardPage_ShowFromBack(object sender, EventArgs e)
        {
            setLeftPanel(LeftPanelMode.HideImage);
        }

        private void oxAppSuiteWizardPage_CloseFromNext(object sender, PageEventArgs e)
        {
            // Pointing e.Page back at this same page blocks navigation, so invalid OX credentials
            // keep the user here. Valid ones fall through and the wizard moves on.
            if (!calDavCardDavPanel_oxAppSuiteWizardPage_oxCredentials.IsValid())
            {
                e.Page = oxAppSuiteWizardPage;
                return;
            }

        }

        private void oxAppSuiteCredentialsPanel_OnLocationTextChanged(object sender, EventArgs e)
        {
            // Any edit to the location hides the hint about skipping the OX step with Next. This
            // handler never shows the hint again.
            lblClickNextToSkipOxStep.Visible = false;
        }

        #endregion

        #region Theme

        private void controlThemeList_FocusedItemChanged(object sender, EventArgs e)
        {
            // workaround for preventing theme switch
            // when wizard is resetted (changing type)
            if (wizard.Page != themeWizardPage)
                return;

            var theme= controlThemeList.FocusedItem;
            if (theme != null)
            {
                // The focused item's Tag carries the theme style name, and a missing or non-string
                // Tag falls back to "default". InitTheme then applies the setting at once, so the
                // wizard redraws in the chosen theme as focus moves through the list.
                Program.Settings.ThemeStyle = theme.Tag as string ?? "default";
                Common.UI.Themes.ThemeManager.Instance.InitTheme();
            }
            
        }

        private void controlThemeList_ItemDoubleClicked(object sender, EventArgs e)
        {
            // Double-clicking a theme acts as pressing Next. The theme itself was already applied
            // by the focus change.
            wizard.Next();
        }
        #endregion

        #region Security (PGP keypair)

        private void pgpWizardPage_ShowFromNext(object sender, EventArgs e)
        {
            // Each forward entry discards any key imported or created on an earlier pass, along
            // with the typed passwords. It then preselects the do-not-set-up option, so the page
            // always starts from that default.
            pgpWizardPage_ClearCertificate(sender, e);

            controlOptionSelector_Pgp_DontSetup.Checked = true;
        }

        private void pgpWizardPage_ClearCertificate(object sender, EventArgs e)
        {
            // certificateForImport is read later by the save page, so clearing it here keeps a
            // stale key from being exported.
            certificateForImport = null;

            textBox_CreatePgp_Password.Text = string.Empty;
            textBox_CreatePgp_ConfirmPassword.Text = string.Empty;
        }

        private void pgpWizardPage_CloseFromNext(object sender, PageEventArgs e)
        {
            // There are three branches. Create new routes to "pgpCreate". Import opens a file
            // dialog and then routes to "pgpImport" or "pgpSkip", or stays here. Any other choice
            // routes to "pgpSkip".
            if (controlOptionSelector_Pgp_CreateNew.Checked)
            {
                setWizardPages("pgpCreate");
            }
            else if (controlOptionSelector_Pgp_ImportExisting.Checked)
            {
                // The cast requires the account configuration to be a MailAccountConfiguration;
                // any other type throws InvalidCastException here.
                var email = ((MailAccountConfiguration)AccountConfiguration).EmailAddress.Address;

                Task<List<LookupCertificate>> keybookTask;
                // The keybook search starts before the file dialog opens, so it can run while the
                // user picks a file. When the service is disabled, an already completed task with
                // an empty list is used, so the code below handles both cases the same way.
                if (Program.KeybookCertificateStorageService.IsEnabled)
                {
                    keybookTask = Program.KeybookCertificateStorageService.SearchForCertificatesAsync(email, CancellationToken.None);
                }
                else
                {
                    keybookTask = Task.FromResult(new List<LookupCertificate>());
                }

                var importedCertificates = CommonOperations
                    .ImportCertificateFromFile(this, MailClient.Abstractions.UI.Security.CommonOperations.CertificateFilter.PrivateOnly, true);

                // A null result goes to the final else, which keeps the wizard on this page
                // without a message.
                if (importedCertificates != null)
                {
                    // Exactly one certificate must come back, it must list the account's email
                    // address, and it must hold a private key. For example, a file with two keys,
                    // or with only a public key for this address, shows the warning and keeps the
                    // wizard here. The message is formatted with the credentials' username, not
                    // the email.
                    if (importedCertificates.Count() != 1 || !importedCertificates.First().Emails.Contains(email) || !importedCertificates.First().HasPrivateKey)
                    {
                        MailClient.Common.UI.MessageBox.Show(
                            string.Format(Resources.UI.Forms.PGPKeyPairImportFromWizardIncorrectKeyPair, AccountConfiguration.Credentials.Username), 
                            Resources.UI.Forms.InputValidation, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning);

                        e.Page = pgpWizardPage;
                        return;
                    }

                    // Single cannot throw here, because the check above already required Count to
                    // be 1.
                    certificateForImport = importedCertificates.Single();

                    List<LookupCertificate> keybookCertificates = null;
                    // If the keybook search is still running, the wait is shown as a long
                    // operation captioned Import. If it has finished, the result is read directly
                    // without blocking. A faulted task rethrows its exception from GetResult.
                    if (!keybookTask.IsCompleted)
                    {
                        keybookCertificates = Program.LongOperationService.AwaitTaskAsLongOperation(Resources.UI.Forms.Import, keybookTask);
                    }
                    else
                    {
                        keybookCertificates = keybookTask.ConfigureAwait(false).GetAwaiter().GetResult();
                    }

                    // If the keybook already holds a certificate with the same thumbprint, the
                    // flow takes "pgpSkip"; otherwise it takes "pgpImport". A null list from the
                    // long operation counts as no match, so the key is imported.
                    if (keybookCertificates != null && keybookCertificates.Any(c => c.Certificate.Thumbprint == certificateForImport.Thumbprint))
                    {
                        setWizardPages("pgpSkip");
                    }
                    else
                    {
                        setWizardPages("pgpImport");
                    }
                }
                else
                {
                    e.Page = pgpWizardPage;
                }
            }
            else
            {
                setWizardPages("pgpSkip");
            }
        }

        private void pgpSaveWizardPage_CloseFromNext(object sender, PageEventArgs e)
        {
            // Export runs only when the save option is checked. If it returns false, the wizard
            // stays on this page. The exported key is whatever the import or create step left in
            // certificateForImport.
            if (controlOptionSelector_SavePgp_Save.Checked)
            {
                if (!CommonOperations.ExportPgpPrivateKey(this, certificateForImport, true))
                {
                    e.Page = pgpSaveWizardPage;
                    return;
                }
            }
        }

        private void pgpCreateWizardPage_CloseFromNext(object sender, PageEventArgs e)
        {
            // Any exception from the checks or from key generation is caught below, shown as a
            // creation failure, and keeps the wizard on the create page.
            try
            {
                // The password must be non-empty and match the confirmation, so two empty boxes
                // fail the first test.
                if (textBox_CreatePgp_Password.Text == string.Empty || textBox_CreatePgp_Password.Text != textBox_CreatePgp_ConfirmPassword.Text)
                {
                    MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.PasswordEmptyOrDoNotMatch, Resources.UI.Controls_base.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    e.Page = pgpCreateWizardPage;
                    return;
                }

                // An index of -1 means no key size was picked in the combo box.
                if (comboBoxWithDataGrid_CreatePgp_Keysize.SelectedIndex == -1)
                {
                    MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.PGPKeyPairImportFromWizardSelectSize,
                        Resources.UI.Controls_base.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    e.Page = pgpCreateWizardPage;
                    return;
                }

                // Index 0 maps to 1024 bits and index 1 to 2048. Any higher index also yields
                // 2048, so a new combo entry changes nothing unless this switch is edited too.
                var keySize = comboBoxWithDataGrid_CreatePgp_Keysize.SelectedIndex switch
                {
                    0 => 1024,
                    1 => 2048,
                    _ => 2048
                };

                var accountCfg = (MailAccountConfiguration)AccountConfiguration;

                // A null userName is passed as an empty string. The new certificate replaces any
                // earlier one in certificateForImport, which the save page then exports.
                certificateForImport = CommonOperations.CreatePGPCertificate(accountCfg.EmailAddress.Address, userName ?? string.Empty, textBox_CreatePgp_Password.Text, keySize, true);
            }
            catch
            {
                MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.PgpKeypairCreationFailed, Resources.UI.Forms.PgpKeypairCreationFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                e.Page = pgpCreateWizardPage;
                return;
            }
        }

        private void linkLabel_CreatePgp_LearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenPgpUrl(BrandingUtils.PGPKeyPairInfoUrl);
        }

        private void linkLabel_CreatePgp_WhatsThis_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenPgpUrl(BrandingUtils.PGPEncryptionKeySizeInfoUrl);
        }

        private void linkLabel_Pgp_LearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenPgpUrl(BrandingUtils.SetupEncryptionInfoUrl);
        }

        private void linkLabel_SharePgp_LearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenPgpUrl(BrandingUtils.PGPSharePublicKeyInfoUrl);
        }

        private void linkLabel_SavePgp_LearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenPgpUrl(BrandingUtils.PGPSavePrivateKeyInfoUrl);
        }

        void OpenPgpUrl(string url)
        {
            // Every PGP help link goes through here, so each one gets the standard query
            // parameters appended before the browser opens it.
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(url));
        }

        #endregion


        #region Exchange Wizard

        private void linkLabel_Exchange_AdvancedSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the manual server label and text box, and hides this link and
            // tableLayoutPanelEx8 in their place.
            linkLabel_Exchange_AdvancedSettings.Visible = false;
            label_ExchangeServer.Visible = true;
            text_Exchange_Server.Visible = true;
            tableLayoutPanelEx8.Visible = false;
        }

        #endregion

        #region What's New

        private void WizardPage_Welcome_CloseFromNext(object sender, PageEventArgs e)
        {
            // Either custom option routes to "welcomeCustom" without touching settings here. The
            // remaining options write several settings first and then route to "welcomeStandard".
            if (optionButton_CustomSetup.Checked || optionButton_CustomSetupNew.Checked)
            {
                setWizardPages("welcomeCustom");
            }
            else
            {
                // Conversation mode is written here only in the migration-with-what's-new run. A
                // standard choice turns conversations on in all views, and any other non-custom
                // choice disables them.
                if (wizardType == WizardType.MigrationWithWhatsNew)
                {
                    Program.Settings.ConversationsModeOptions = optionButton_StandardSetup.Checked || optionButton_StandardSetupNew.Checked ? ConversationsModeOptions.ConversationsInAllViews : ConversationsModeOptions.ConversationsDisabled;
                }

                // The chained assignment gives all three settings the same bool. It is true when
                // either standard option is checked, and false for any other non-custom option.
                Program.Settings.ShowMailClassificationTabs = Program.Settings.MarkMessagesRecent = Program.Settings.EnableArtificialIntelligence = optionButton_StandardSetup.Checked || optionButton_StandardSetupNew.Checked;

                setWizardPages("welcomeStandard");
            }
        }

        private void wizardPage_Layout_CloseFromNext(object sender, PageEventArgs e)
        {
            // If none of the three layout options is checked, MailPanelPositionOptions keeps its
            // previous value.
            if (optionButton_Layout_MessagesRight.Checked)
            {
                Program.Settings.MailPanelPositionOptions = MailPanelPosition.Right;
            }
            else if (optionButton_Layout_MessagesBottom.Checked)
            {
                Program.Settings.MailPanelPositionOptions = MailPanelPosition.Bottom;
            }
            else if(optionButton_Layout_MessagesOff.Checked)
            {
                Program.Settings.MailPanelPositionOptions = MailPanelPosition.Off;
            }
        }

        private void wizardPage_Conversations_CloseFromNext(object sender, PageEventArgs e)
        {
            if (optionButton_InAllViews.Checked)
            {
                Program.Settings.ConversationsModeOptions = ConversationsModeOptions.ConversationsInAllViews;
            }
            else if (optionButton_InMessageDetail.Checked)
            {
                Program.Settings.ConversationsModeOptions = ConversationsModeOptions.ConversationsInMessageListFromGmailFolderOnly;
            }
            else if (optionButton_DisableConversations.Checked)
            {
                Program.Settings.ConversationsModeOptions = ConversationsModeOptions.ConversationsDisabled;
            }

            // The mode is mirrored into CommonSettings.ConversationsMode. If no option was
            // checked, the previous Program.Settings value is copied instead.
            CommonSettings.ConversationsMode = Program.Settings.ConversationsModeOptions;
        }

        private void wizardPage_Categories_CloseFromNext(object sender, PageEventArgs e)
        {
            // Tabs are shown unless the disable option is checked. The three default options below
            // are written only when a matching option is checked, so choosing disable leaves them
            // as they were.
            Program.Settings.ShowMailClassificationTabs = !optionButton_DisableCategories.Checked;

            // Autoselect gives Gmail accounts Auto, and gives non-Gmail accounts and global
            // folders Classified. The Gmail option uses Auto for all three, and the primary/other
            // option uses Classified for all three.
            if (optionButton_AutoselectCategories.Checked)
            {
                Program.Settings.DefaultMailClassificationTabsGmailOptions = MailClassificationTabsDefaultOptions.Auto;
                Program.Settings.DefaultMailClassificationTabsNonGmailOptions = MailClassificationTabsDefaultOptions.Classified;
                Program.Settings.DefaultMailClassificationTabsGlobalFoldersOptions = MailClassificationTabsDefaultOptions.Classified;
            }
            else if (optionButton_GmailCategories.Checked)
            {
                Program.Settings.DefaultMailClassificationTabsGmailOptions = MailClassificationTabsDefaultOptions.Auto;
                Program.Settings.DefaultMailClassificationTabsNonGmailOptions = MailClassificationTabsDefaultOptions.Auto;
                Program.Settings.DefaultMailClassificationTabsGlobalFoldersOptions = MailClassificationTabsDefaultOptions.Auto;
            }
            else if (optionButton_PrimaryOtherCategories.Checked)
            {
                Program.Settings.DefaultMailClassificationTabsGmailOptions = MailClassificationTabsDefaultOptions.Classified;
                Program.Settings.DefaultMailClassificationTabsNonGmailOptions = MailClassificationTabsDefaultOptions.Classified;
                Program.Settings.DefaultMailClassificationTabsGlobalFoldersOptions = MailClassificationTabsDefaultOptions.Classified;
            }
        }

        private void wizardPage_Badges_CloseFromNext(object sender, PageEventArgs e)
        {
            Program.Settings.MarkMessagesRecent = optionButton_EnableBadges.Checked;
        }

        private void wizardPage_AI_CloseFromNext(object sender, PageEventArgs e)
        {
            Program.Settings.EnableArtificialIntelligence = optionButton_EnableAI.Checked;


            // In the migration-with-what's-new run, the form title is restored to originalText
            // when this page is left with Next.
            if (wizardType == WizardType.MigrationWithWhatsNew)
            {
                Text = originalText;
            }

        }

        private void linkLabel_Welcome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.WizardWelcomeUrl));
        }

        private void linkLabel_Layout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.WizardLayoutUrl));
        }

        private void linkLabel_Conversations_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.WizardConversationsUrl));
        }

        private void linkLabel_Categories_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.WizardCategoriesUrl));
        }

        private void linkLabel_Badges_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.WizardRecentUrl));
        }

        private void linkLabel_Ai_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.WizardAIUrl));
        }

        private void linkLabel_WhatsNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.WizardWhatsNewUrl));
        }

        private void optionButton_Layout_CheckedChanged(object sender, EventArgs e)
        {
            // Each layout, conversation and badge option change refreshes the preview images
            // through updateWhatsNewImages.
            updateWhatsNewImages();
        }

        private void optionButton_Conversations_CheckedChanged(object sender, EventArgs e)
        {
            updateWhatsNewImages();
        }

        private void optionButton_Badges_CheckedChanged(object sender, EventArgs e)
        {
            updateWhatsNewImages();
        }

        private void wizardWelcome_TableLayout_Layout(object sender, LayoutEventArgs e)
        {
            // Uses the largest DescriptionLines among the sender's option buttons as
            // ForcedDescriptionLines on all of them, so the descriptions share one height. For
            // example, buttons reporting 2, 3 and 1 lines all get 3. Starting at -1 means a panel
            // with no option buttons, or with only zero counts, forces nothing.
            var normalizedDescriptionLines = -1;
            foreach (Control control in ((Control)sender).Controls)
            {
                if (control is ControlOptionButton optionButton)
                {
                    normalizedDescriptionLines = Math.Max(normalizedDescriptionLines, optionButton.DescriptionLines);
                }
            }

            if (normalizedDescriptionLines > 0)
            {
                foreach (Control control in ((Control)sender).Controls)
                {
                    if (control is ControlOptionButton optionButton)
                    {
                        optionButton.ForcedDescriptionLines = normalizedDescriptionLines;
                    }
                }
            }
        }

        private void WizardPage_WhatsNew_ShowFromNext(object sender, EventArgs e)
        {
            // The grid is built on the first visit, when it has no columns. Later visits reuse the
            // columns and the data source filled on that first build.
            if (controlDataGrid_Oauth_Accounts.Columns.Count == 0)
            {
                defineOauthDataGrid();
            }

            // The OAuth page is appended only when at least one account needs reauthorization, and
            // What's New then stops being the finish page. With an empty or null source, What's
            // New finishes the wizard.
            if (controlDataGrid_Oauth_Accounts.DataSource?.Count > 0)
            {
                wizard.Pages.Add(wizardPage_Oauth);
                wizardPage_WhatsNew.IsFinishPage = false;
            }
            else
            {
                wizardPage_WhatsNew.IsFinishPage = true;
            }
        }

        private void defineOauthDataGrid()
        {
            // A dark gray used as the text color of the account type line.
            var ColorLight = Color.FromArgb(72, 72, 72);

            controlDataGrid_Oauth_Accounts.BeginUpdate();

            // The icon column is kept in a field so that the multiline refresh handler can
            // recompute its padding from the current row height.
            oAuthIconColumn = new DataGridColumn("icon", "Icon", 48);
            oAuthIconColumn.UseFixedWidth = true;
            oAuthIconColumn.UseBindingImages = true;
            oAuthIconColumn.HorizontalAlign = HorizontalAlignment.Center;
            oAuthIconColumn.ContentVerticalAlign = VerticalAlignment.Center;
            controlDataGrid_Oauth_Accounts.Columns.Add(oAuthIconColumn);

            var accountNameColumn = new DataGridColumn("accountName", "Account name", 100);
            accountNameColumn.Binding = nameof(IAccountConfiguration.AccountName);
            accountNameColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(lineIndex: 0, lineCount: 3, 0, new Padding(0, 6, 3, 0), false, SystemColors.ControlText);
            controlDataGrid_Oauth_Accounts.Columns.Add(accountNameColumn);

            var accountTypeColumn = new DataGridColumn("accountType", "Account type", 100);
            accountTypeColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(lineIndex: 1, lineCount: 1, 0, new Padding(52, 4, 3, 0), false, ColorLight);
            controlDataGrid_Oauth_Accounts.Columns.Add(accountTypeColumn);

            // Copies the deferred OAuth account sequence into a bindable list. Ignore and Ignore
            // All remove items from this list, and the OAuth page checks its count.
            var dataSource = new Collections.BindableList<IAccountConfiguration>();
            foreach (var cfg in getOAuthAccounts())
            {
                dataSource.Add(cfg);
            }
            controlDataGrid_Oauth_Accounts.SetDataSource(dataSource);

            // The first row is focused, so Authenticate and Enter work without a click.
            controlDataGrid_Oauth_Accounts.SelectFirst();

            controlDataGrid_Oauth_Accounts.EndUpdate();
        }

        private void controlDataGrid_Oauth_Accounts_CellNeedImage(object sender, DataGridCellNeedValueEventArgs e)
        {
            if (e.Column?.Name == "icon")
            {
                var accountCfg = (IAccountConfiguration)e.BoundObject;

                // The icon is scaled from OAUTH_ICON_SIZE to the form's DPI. A configuration that
                // does not implement IAccountConfigurationWithAvatar is passed to the avatar cache
                // as null.
                var size = Common.UI.ScaleUtils.Scale(this, new Size(OAUTH_ICON_SIZE, OAUTH_ICON_SIZE));

                var cfgImage = AccountAvatarCache.GetAccountImage(accountCfg as IAccountConfigurationWithAvatar, size);
                e.Value = cfgImage;
            }
        }

        private void controlDataGrid_Oauth_Accounts_CellNeedText(object sender, DataGridCellNeedValueEventArgs e)
        {
            // The cast runs for every column, so each bound item must be an IAccountConfiguration.
            // Only the type column gets its text here; the account name comes from its Binding.
            var accountCfg = (IAccountConfiguration)e.BoundObject;

            if (e.Column?.Name == "accountType")
            {
                // Chat accounts are named by their concrete configuration class, Slack or Teams.
                // Other chat types and all non-chat accounts use the generic account type text.
                if (accountCfg.AccountType == MailClient.AccountType.Chat)
                {
                    e.Value = accountCfg switch
                    {
                        Protocols.Slack.SlackAccountConfiguration => Resources.Accounts_base.SlackAccountName,
                        Protocols.Teams.TeamsAccountConfiguration => Resources.Accounts_base.TeamsAccountName,
                        _ => DesktopAccountUtils.AccountTypeToString(accountCfg.AccountType),
                    };
                }
                else
                {
                    e.Value = DesktopAccountUtils.AccountTypeToString(accountCfg.AccountType);
                }
            }
        }

        private void controlDataGrid_Oauth_Accounts_CellDoubleClicked(object sender, DataGridCellClickedEventArgs e)
        {
            authenticateFocusedAccount();
        }

        private void ControlDataGrid_Oauth_Accounts_CellNeedForegroundColor(object sender, DataGridCellNeedColorEventArgs e)
        {
            if (e.Column?.Name == "accountType")
            {
                // The type line takes the active theme's second-line color; every other column
                // uses the form's ForeColor.
                e.Color = Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineSecondLineColor;
            }
            else
            {
                e.Color = ForeColor;
            }
        }

        private void controlDataGrid_Oauth_Accounts_RefreshMultilineContentPosition(object sender, DataGridRefreshMultilineContentPositionsEventArgs e)
        {
            if (oAuthIconColumn != null)
            {
                // Centers the icon vertically. For example, a row height of 64 with an icon size
                // of 32 gives a top margin of (64 - 32) / 2 = 16. Integer division drops the half
                // pixel when the difference is odd.
                var iconMarginTopVertical = (controlDataGrid_Oauth_Accounts.CurrentRowHeightUnscaled - OAUTH_ICON_SIZE) / 2;
                oAuthIconColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(lineIndex: 0, lineCount: 2, 48, new Padding(12, iconMarginTopVertical, 3, 0), false, SystemColors.ControlText);
            }
        }

        private void controlDataGrid_Oauth_Accounts_ProcessCommandKeys(object sender, KeyEventArgs e)
        {
            // Enter authenticates the focused account. The key counts as handled only when an
            // account was actually found.
            if (!e.Handled && e.KeyCode == Keys.Enter)
            {
                e.Handled = authenticateFocusedAccount();
            }
        }

        private IEnumerable<IAccountConfiguration> getOAuthAccounts()
        {
            // Yields OAuth-capable configurations in ascending Priority order, keeping only those
            // for which NeedsReauthorizeV9ToV10 returns true for the provider. Nothing runs until
            // the sequence is enumerated.
            var oAuthCfgs = Program.AccountManager.AccountConfigurations.OfType<IAccountConfigurationWithOAuth>();
            foreach (var cfg in oAuthCfgs.OrderBy(c => c.Priority))
            {
                if (OAuthHelperBase.NeedsReauthorizeV9ToV10(cfg.ProviderName))
                {
                    yield return cfg;
                }
            }
        }

        private bool authenticateFocusedAccount()
        {
            // Returns true once the account is found and OAuth has been opened, even though the
            // sync or authorization runs on afterwards. Returns false when nothing is focused or
            // the id no longer resolves to an account.
            var focusedItem = controlDataGrid_Oauth_Accounts.FocusedItem;
            if (focusedItem is IAccountConfiguration accountConfiguration)
            {
                var account = Program.AccountManager.GetAccountById(accountConfiguration.ConfigurationUID);
                if (account != null)
                {
                    // Opening OAuth and clearing the notified flag happen on the UI thread, before
                    // any background work starts.
                    Program.AccountManager.OpenOAuth(account.Configuration, typeof(Protocols.AuthorizationContext));
                    Program.AccountManager.SetOAuthNotified(account.Configuration, null);

                    var credentials = account.Credentials;
                    if (credentials != null)
                    {
                        // The task is not awaited. With OAuth credentials it requests a sync; with
                        // other credentials it clears the forced-renew flag and marks the account
                        // authenticated. Exceptions only reach debug output, and Save runs after
                        // the try/catch whether or not the work succeeded.
                        _ = Task.Run(() =>
                        {
                            try
                            {
                                if (credentials is IOAuthCredentials)
                                {
                                    account.IncreaseSynchronizationsNeededCount();
                                    account.StartDataSync(SynchronizationMode.RequiredOnly, DataTransferMode.Auto);
                                }
                                else
                                {
                                    accountConfiguration.OAuthRenewForced = false;
                                    Program.AccountManager.SetAccountAuthorization(account, AuthorizationState.Authenticated);
                                }
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Debug.WriteLine(ex);
                            }

                            accountConfiguration.Save();
                        });
                    }
                    return true;
                }
            }
            return false;
        }

        private void button_Oauth_Authenticate_Click(object sender, EventArgs e)
        {
            authenticateFocusedAccount();
        }

        private void button_Oauth_Ignore_Click(object sender, EventArgs e)
        {
            if (controlDataGrid_Oauth_Accounts.FocusedItem is IAccountConfiguration accountConfiguration)
            {
                // Ignore only removes the row from the grid's list and does not touch the account
                // configuration.
                controlDataGrid_Oauth_Accounts.DataSource?.Remove(accountConfiguration);
            }
        }

        private void button_Oauth_IgnoreAll_Click(object sender, EventArgs e)
        {
            // Clears every row, so leaving the OAuth page no longer asks for confirmation.
            controlDataGrid_Oauth_Accounts.DataSource?.Clear();
        }

        private void wizardPage_Oauth_CloseFromNext(object sender, PageEventArgs e)
        {
            // Leaving with rows still listed asks for confirmation. No cancels the move and stays
            // on the OAuth page, while Yes lets navigation continue.
            if (controlDataGrid_Oauth_Accounts.DataSource?.Count > 0)
            {
                if (MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.AccountsNotAuthenticatedDescription, Resources.UI.Forms.AccountsNotAuthenticated, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                {
                    e.Cancel = true;
                    e.Page = wizardPage_Oauth;
                }
            }
        }

        #endregion
    }
}
