/*
 * Drives several pages of the account-setup wizard: the finish page, the CalDAV/CardDAV pages and
 * the Jabber existing-account and registration pages. On entering the finish page it rebuilds one
 * checkbox per account-type group of the pending configuration and presets the offline-sync
 * controls from the IMAP configuration. GetSelectedOfflineMode later turns those controls back
 * into a mode and scope. The validation handlers keep the wizard on the current page by pointing
 * e.Page back at it. Jabber registration shares the registrator field: CloseFromNext creates it
 * and starts the connection, JabberRegistrator_ActionExecuted reacts to each status and marshals
 * UI work through SafeInvoke, and CancelRegistrator disposes it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.RalroVan;
using MailClient.Storage.Application;
using static MailClient.Utils.Tracing;

namespace MailClient.UI.Forms
{
    public partial class wizardInitial
    {
        #region Wizard Events

        /// <summary>
        /// Runs on every forward entry to the finish page, so the service checkboxes are rebuilt
        /// from scratch and repeated visits do not duplicate them.
        /// </summary>
        private void finishWizardPage_ShowFromNext(object sender, EventArgs e)
        {
            // extra OX Steps needed only when account is OX
            if (accountType == AccountType.OX)
            {
                // finishWizardPage_CloseFromBack calls DropAdditionalOxAccounts for the same
                // account type, so going back undoes what this adds.
                SetupAdditionalOxAccounts();
            }
            // Layout is suspended so the panel does not relayout after every removal and insertion
            // during the rebuild.
            flowLayoutPanel_Services.SuspendLayout();
            // Walks backwards so RemoveAt does not shift the indexes of controls not yet visited;
            // only ControlCheckBox items are removed and other controls in the panel stay.
            for (int i = flowLayoutPanel_Services.Controls.Count - 1; i >= 0; i--)
            {
                if (flowLayoutPanel_Services.Controls[i] is ControlCheckBox)
                {
                    flowLayoutPanel_Services.Controls.RemoveAt(i);
                }
            }

            if (newAccountConfiguration != null) // non OAuth sign in mode
            {
                // Chat accounts and CalDAV skip the service list, sync and avatar sections; the
                // else branch hides them.
                if ((accountType != AccountType.Jabber && accountType != AccountType.Slack && accountType != AccountType.Teams && accountType != AccountType.RocketChat && accountType != AccountType.TeamChat && accountType != AccountType.CalDAV))
                {
                    // Without the Chat feature, IM configurations are removed from the
                    // configuration list itself before grouping, so no checkbox is built for them.
                    if(!BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
                    {
                        if(newAccountConfiguration is MailAccountConfiguration mailAccountConfigurationIcews) //  hide Instant Messaging services
                        {
                                // ToList takes a snapshot because removing from the collection
                                // while enumerating it would invalidate the enumerator.
                                foreach (var configIm in mailAccountConfigurationIcews.AccountConfigurations.OfType<IAccountConfigurationWithIM>().ToList())
                                {
                                    mailAccountConfigurationIcews.AccountConfigurations.Remove(configIm);
                                }
                        }
                    }

                    // Groups configurations by their AccountType flags value, leaving out None and
                    // Support. The query is lazy, so it sees the list after the IM removal above.
                    var accountGroups = ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations
                        .GroupBy(a => a.AccountType)
                        .Where(g => g.Key != MailClient.AccountType.None && g.Key != MailClient.AccountType.Support);
                    // Only the first IMAP, Exchange and RalroVan configuration found is used to
                    // drive the sync controls.
                    var mailConfig = ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations.Where(ac => ac is ImapAccountConfiguration).FirstOrDefault();
                    var groupwareConfig = ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations.Where(ac => ac is ExchangeAccountConfiguration).FirstOrDefault();
                    var teleconfConfig = ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations.Where(ac => ac is RalroVanAccountConfiguration).FirstOrDefault();

                    

                    // The synchronization section is shown only when at least one IMAP, Exchange
                    // or RalroVan configuration exists.
                    separatorBox_Finish_Synchronization.Visible = (mailConfig != null || groupwareConfig != null || teleconfConfig !=null);
                    // IMAP decides both the checkbox and the mode; unknown modes fall back to
                    // index 1 (Full), so None gives an unchecked box with index 1 selected.
                    if (mailConfig != null)
                    {
                        var offlineMode = ((ImapAccountConfiguration)mailConfig).DefaultOfflineSynchronizationMode;
                        checkSynchronize.Checked = offlineMode != OfflineSynchronizationMode.None;
                        comboBoxOfflineSync.SelectedIndex = offlineMode switch
                        {
                            OfflineSynchronizationMode.HeadersOnly => 0,
                            OfflineSynchronizationMode.Full => 1,
                            OfflineSynchronizationMode.FullPlusInMemory => 2,
                            _ => 1,
                        };
                    }
                    else
                    {
                        // Without IMAP the box is checked only when an Exchange configuration
                        // exists, and the combo keeps whatever index it already had.
                        checkSynchronize.Checked = groupwareConfig != null;
                    }
                    // checkSynchronize_CheckedChanged keeps this link between checkbox and combo
                    // afterwards.
                    comboBoxOfflineSync.Enabled = checkSynchronize.Checked;

                    // This runs after the IMAP branch on purpose: with RalroVan present it
                    // overrides any mode chosen above and forces HeadersOnly (index 0).
                    if (teleconfConfig != null)
                    {
                        // The chained assignment hides both the label and the combo for
                        // limited-time sync.
                        labelLimitedTimeSync.Visible = comboBoxLimitedTimeSync.Visible = false;
                        comboBoxOfflineSync.SelectedIndex = 0;
                    }

                    // The factor scales the designer-sized margins of the checkboxes built below.
                    var scaleFactorForDpiChange = Common.UI.ScaleUtils.GetScaleFactor(this);

                    // Flags not yet used for a title. A group overlapping them is titled by its
                    // protocol names, and its bits are then cleared. Example: after a
                    // Calendar|Contact group clears those bits, a later Calendar-only group falls
                    // to the generic type name.
                    MailClient.AccountType remainingTypes = MailClient.AccountType.Mail | MailClient.AccountType.Calendar | MailClient.AccountType.Contact | MailClient.AccountType.Notes | MailClient.AccountType.Task;
                    foreach (var accountGroup in accountGroups)
                    {
                        bool isAccountGrouped = accountGroup.Key == (MailClient.AccountType.Calendar | MailClient.AccountType.Contact);
                        string title;
                        if (isAccountGrouped)
                        {
                            title = MailClient.Resources.Accounts_base.CalendarAndContactsAccountName;
                        }
                        else if ((remainingTypes & accountGroup.Key) != MailClient.AccountType.None)
                        {
                            // Joins the ProtocolName of every configuration in the group, so a
                            // group of two gives "A, B".
                            title = string.Join(", ", accountGroup.Select(a => a.ProtocolName));
                        }
                        else
                        {
                            title = DesktopAccountUtils.AccountTypeToString(accountGroup.Key);
                        }
                        // Clears this group's bits whichever branch chose the title.
                        remainingTypes &= ~accountGroup.Key;

                        //acountGroup.Key is AccountTypes.  Selects appropriate checkbox based on user selection of mail, calendar etc.
                        // if the account is not mail,calendar etc. or if both checkboxes are checked by user
                        bool newAccountGroupEnabled = accountType != AccountType.SpecificProvider || (specificProviderType & accountGroup.Key) != MailClient.AccountType.None || specificProviderType == MailClient.AccountType.MailContactsCalendar;
                        // One disabled configuration makes the whole group start unchecked, and
                        // the loop below then disables the rest of the group to match.
                        newAccountGroupEnabled = newAccountGroupEnabled && accountGroup.All(config => config.Enabled); // check if config.Enabled
                        foreach (var dr in accountGroup.Cast<IBindableAccountConfiguration>())
                        {
                            // Writes the combined state back so every configuration agrees with
                            // the checkbox's initial state.
                            dr.Enabled = newAccountGroupEnabled;
                        }

                        var checkAccount = new ControlCheckBox
                        {
                            Checked = newAccountGroupEnabled,
                            Text = title,
                            Margin = Common.UI.ScaleUtils.Scale(scaleFactorForDpiChange, new Padding(12, 7, 12, 7)),
                            Tag = accountGroup.Key
                        };

                        // The handler captures this group, so toggling the box sets Enabled on
                        // every configuration in that group only.
                        checkAccount.CheckedChanged += (snd, y) =>
                        {
                            foreach (var dr in accountGroup.Cast<IBindableAccountConfiguration>())
                            {
                                dr.Enabled = ((ControlCheckBox)snd).Checked;
                            }
                        };

                        flowLayoutPanel_Services.Controls.Add(checkAccount);
                        flowLayoutPanel_Services.SetFlowBreak(checkAccount, true);
                    }

                    // The separator is shown only when more than one group was listed.
                    separatorBox_Sync.Visible = accountGroups.Count() > 1;

                    // The POP3 folder table appears when any POP3 configuration exists.
                    tablePOP3Folders.Visible = ((IBindingAccountConfiguration)newAccountConfiguration).AccountConfigurations.OfType<Pop3AccountConfiguration>().Count() > 0;
                    flowLayoutPanel_Services.ResumeLayout();

                    // Reset on each entry; it becomes true only when the looked-up image is used.
                    avatarChanged = false;
                    controlChooseAccountAvatar.AvatarLookupEmail = accountID;
                    // The looked-up avatar is used only if it is at least OAUTH_ICON_SIZE in both
                    // dimensions; otherwise the image comes from the configuration.
                    if (avatarAccountLookup != null && avatarAccountLookup.Width >= OAUTH_ICON_SIZE && avatarAccountLookup.Height >= OAUTH_ICON_SIZE)
                    {
                        avatarChanged = true;
                        controlChooseAccountAvatar.Image = avatarAccountLookup;
                    }
                    else
                    {
                        // The cast requires the configuration to implement
                        // IAccountConfigurationWithAvatar, otherwise it throws.
                        controlChooseAccountAvatar.LoadImageFromAccountConfiguration((IAccountConfigurationWithAvatar)newAccountConfiguration);
                    }
                }
                else
                {
                    separatorBox_Finish_Synchronization.Visible = false;
                    separatorBox_AccountAvatar.Visible = false;
                    separatorBox_Sync.Visible = false;
                    tablePOP3Folders.Visible = false;
                }
            }
            else
            {
                separatorBox_Finish_Synchronization.Visible = false;
                separatorBox_AccountAvatar.Visible = false;
                separatorBox_Sync.Visible = false;
                tablePOP3Folders.Visible = false;
            }


            // Only null hides the note; an empty string still shows the label.
            if (note != null)
            {
                labelNote.Text = note;
                labelNote.Visible = true;
            }
            else
            {
                labelNote.Visible = false;
            }

            // ensures height from designer for y-pos of "click finish.." label remains preserved
            label_Finish_Congratulations2.Height = TextRenderer.MeasureText(label_Finish_Congratulations2.Text, label_Finish_Congratulations2.Font,
                new System.Drawing.Size(label_Finish_Congratulations2.Width, int.MaxValue), TextFormatFlags.WordBreak).Height + label_Finish_Congratulations2.Padding.Vertical;

            // Measured with word wrap at the label's current width and unlimited height, plus
            // padding, so only the width limits wrapping; this also runs when the label is hidden.
            labelNote.Height = TextRenderer.MeasureText(labelNote.Text, labelNote.Font,
                new System.Drawing.Size(labelNote.Width, int.MaxValue), TextFormatFlags.WordBreak).Height + labelNote.Padding.Vertical;

        }

        /// <summary>
        /// Reverses the mapping used when the finish page is entered: indexes 0, 1 and 2 give
        /// HeadersOnly, Full and FullPlusInMemory, each scoped to LastThreeMonths. An unchecked box
        /// or any other index, such as -1 with no selection, gives None for both.
        /// </summary>
        private (OfflineSynchronizationMode Mode, OfflineSynchronizationScope Scope) GetSelectedOfflineMode()
        {
            var checkedSync = checkSynchronize.Checked;
            var selectedIndex = comboBoxOfflineSync.SelectedIndex;
            if (checkedSync)
            {
                switch (selectedIndex)
                {
                    case 0:
                        return (OfflineSynchronizationMode.HeadersOnly, OfflineSynchronizationScope.LastThreeMonths);
                    case 1:
                        return (OfflineSynchronizationMode.Full, OfflineSynchronizationScope.LastThreeMonths);
                    case 2:
                        return (OfflineSynchronizationMode.FullPlusInMemory, OfflineSynchronizationScope.LastThreeMonths);
                }
            }
            return (OfflineSynchronizationMode.None, OfflineSynchronizationScope.None);
        }

        private void checkSynchronize_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxOfflineSync.Enabled = checkSynchronize.Checked;
        }
        #endregion


        /// <summary>
        /// Undoes the extra OX accounts added when the finish page was entered.
        /// </summary>
        private void finishWizardPage_CloseFromBack(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            if (accountType == AccountType.OX)
            {
                DropAdditionalOxAccounts();
            }
        }

        /// <summary>
        /// An invalid panel sends the wizard back to this same page; only a valid entry stores the
        /// login as accountID.
        /// </summary>
        private void calDavWizardPage_CloseFromNext(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            if (!calDavCardDavPanel_calDavWizardPage_CalDavCardDav.IsValid())
            {
                e.Page = calDavWizardPage;
                return;
            }

            accountID = calDavCardDavPanel_calDavWizardPage_CalDavCardDav.Login;
        }

        /// <summary>
        /// Same validation as the CalDAV page, but nothing is stored here.
        /// </summary>
        private void carDavOnlyWizardPage_CloseFromNext(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            if (!calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.IsValid())
            {
                e.Page = cardDavOnlyWizardPage;
                return;
            }
        }

        /// <summary>
        /// Credentials are copied only when both login and password are empty; a partly filled
        /// panel is left untouched.
        /// </summary>
        private void cardDavOnlyWizardPage_ShowFromNext(object sender, EventArgs e)
        {
            //if cardDavOnly does not have login or password, use calDavOnly login / pass
            if (calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Login.IsNullOrEmpty() && calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Password.IsNullOrEmpty())
            {
                calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Login = calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly.Login;
                calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly.Password = calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly.Password;
            }
            // Both forward and backward entry select the contact panel.
            setLeftPanel(LeftPanelMode.Contact);
        }

        private void cardDavOnlyWizardPage_ShowFromBack(object sender, EventArgs e)
        {
            setLeftPanel(LeftPanelMode.Contact);
        }

        private void calDavOnlyWizardPage_CloseFromNext(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            if (!calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly.IsValid())
            {
                e.Page = calDavOnlyWizardPage;
                return;
            }
        }

        private void calDavOnlyWizardPage_ShowFromNext(object sender, EventArgs e)
        {
            setLeftPanel(LeftPanelMode.Calendar);    // force to calendar page
        }

        private void calDavOnlyWizardPage_ShowFromBack(object sender, EventArgs e)
        {
            setLeftPanel(LeftPanelMode.Calendar);    // force to calendar page
        }

        private void calDavPanel_OnLocationTextChanged(object sender, EventArgs e)
        {
            // Typing a location hides the hint that Next skips this step.
            lblClickNextToSkipCalDavStep.Visible = false;
        }

        private void cardDavOnlyPanel_OnLocationTextChanged(object sender, EventArgs e)
        {
            lblClickNextToSkipCardDavStep.Visible = false;
        }

        #region Jabber handling
        /// <summary>
        /// Checks the ID twice, for emptiness after trimming and by parsing it as a Jid. Each
        /// failure warns, stays on the page and focuses the field, and accountID is set only after
        /// both checks pass.
        /// </summary>
        private void jabberWizardPageUseExisting_CloseFromNext(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            if (string.IsNullOrEmpty(text_JabberUseExisting_JabberID.Text.Trim()))
            {
                Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.PleaseEnterValidJabberID, MailClient.Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Page = jabberWizardPageUseExisting;
                this.ActiveControl = text_JabberUseExisting_JabberID;
                return;
            }

            try
            {
                // The parsed Jid is discarded; only whether construction throws matters, and the
                // catch treats any exception as an invalid ID.
                Sharp.Xmpp.Jid newJid = new Sharp.Xmpp.Jid(text_JabberUseExisting_JabberID.Text.Trim());
            }
            catch
            {
                Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.PleaseEnterValidJabberID, MailClient.Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Page = jabberWizardPageUseExisting;
                this.ActiveControl = text_JabberUseExisting_JabberID;
                return;
            }
            
            accountID = text_JabberUseExisting_JabberID.Text.Trim();
        }

        private void jabberWizardPageRegisterNewAccount_CloseFromBack(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            // A visible wait control means a registration is in progress, so leaving backward
            // cancels it.
            if (control_JabberRegisterNewAccount_WorkingTask.Visible)
            {
                // If visible (interim wait), then cancel registration requests and hide wait control.
                CancelRegistrator();
                control_JabberRegisterNewAccount_WorkingTask.Visible = false;
            }
        }

        /// <summary>
        /// This handler never advances the wizard, because e.Page is always set back to this page.
        /// When no registration is running it validates the host, creates the registrator, disables
        /// Next, shows the wait control and starts connecting. Moving on happens later in
        /// JabberRegistrator_ActionExecuted through NextTo or ActivatePage.
        /// </summary>
        private void jabberWizardPageRegisterNewAccount_CloseFromNext(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            if (!control_JabberRegisterNewAccount_WorkingTask.Visible)
            {
                if (string.IsNullOrEmpty(combo_JabberRegisterNewAccount_JabberServerHost.Text?.Trim()))
                {
                    Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.PleaseEnterJabberServerHost, MailClient.Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Page = jabberWizardPageRegisterNewAccount;
                    this.ActiveControl = combo_JabberRegisterNewAccount_JabberServerHost;
                    return;
                }

                // Each registration status is delivered to JabberRegistrator_ActionExecuted with
                // its data.
                registrator = new Protocols.Jabber.JabberRegistrator(combo_JabberRegisterNewAccount_JabberServerHost.Text, cb_JabberRegisterNewAccount_UseSSL.Checked, Program.InteractionController, JabberRegistrator_ActionExecuted, XMPPTrace.TraceVerbose);
                wizard.NextEnabled = false;
                control_JabberRegisterNewAccount_WorkingTask.Visible = true;
                registrator.ConnectAndGetRegistrationForm();
            }
            e.Page = jabberWizardPageRegisterNewAccount;
        }

        private void JabberRegistrator_ActionExecuted(Protocols.Jabber.RegistrationStatus a, object data)
        {
            // Statuses arriving after the form is disposed are ignored.
            if (IsDisposed)
            {
                return;
            }

            // Every status first re-enables Next and Back and hides the wait control, undoing the
            // state set when registration started.
            Common.UI.Marshalling.SafeInvoke(this, delegate
            {
                wizard.NextEnabled = true;
                wizard.BackEnabled = true;
                control_JabberRegisterNewAccount_WorkingTask.Visible = false;
            });

            // Stays null for a created account and for a usable form; every other handled status
            // sets it and is reported below.
            string errorMessage = null;

            switch (a)
            {
                case Protocols.Jabber.RegistrationStatus.CreatedAccount:

                    Common.UI.Marshalling.SafeInvoke(wizard, delegate
                    {
                        jabberWizardPageRegisterForm_SetStatus(null);

                        // A null username becomes an empty accountID; the username and password
                        // pair is stored for the later pages.
                        accountID = registrator.RegisteredUsername ?? string.Empty;
                        JabberRegisteredCredentials = (registrator.RegisteredUsername, registrator.RegisteredPassword);

                        wizard.NextTo(accountDetailsWizardPage);
                    });
                    break;

                case Protocols.Jabber.RegistrationStatus.EstablishingConnectionFailed:
                    errorMessage = $"{MailClient.Resources.UI.Forms.CannotConnectToJabberServer}: {data}";
                    break;

                case Protocols.Jabber.RegistrationStatus.InvalidHost:
                    errorMessage = MailClient.Resources.UI.Forms.CannotConnectToJabberServer ?? string.Empty;
                    break;

                case Protocols.Jabber.RegistrationStatus.RegistrationFailed:
                    errorMessage = MailClient.Resources.UI.Forms.AccountRegistrationFailed;

                    // Of the failure cases, only RegistrationFailed disposes the registrator here.
                    registrator?.Dispose();
                    break;

                case Protocols.Jabber.RegistrationStatus.RegistrationFailedServerError:
                    errorMessage = $"{MailClient.Resources.UI.Forms.AccountRegistrationFailed}: {data}";
                    break;

                // The when guard makes this case apply only if data is a RegistrationForm; any
                // other ShowRegistrationForm payload reaches the unguarded case below and is
                // reported as a failure.
                case Protocols.Jabber.RegistrationStatus.ShowRegistrationForm when data is Protocols.Jabber.Registration.RegistrationForm form:
                    // If the server object sent is RegistrationForm, they want us to fill it in
                    Common.UI.Marshalling.SafeInvoke(wizard, delegate
                    {
                        jabberWizardPageRegisterForm_SetStatus(null);
                        wizard.ActivatePage(jabberWizardPageRegisterForm);

                        // A standard form gets built-in login controls with the server's
                        // instructions; any other form is rendered field by field by LoadForm.
                        if (form.IsStandardRegistrationForm)
                        {
                            controlJabberRegistrationForm.CreateStandardLoginControls(form.Instructions);
                        }
                        else
                        {
                            controlJabberRegistrationForm.LoadForm(form);
                        }
                        controlJabberRegistrationForm.Focus();
                    });
                    break;

                case Protocols.Jabber.RegistrationStatus.ShowRegistrationForm:
                    errorMessage = MailClient.Resources.UI.Forms.AccountRegistrationFailed;
                    break;
            }

            // On the registration form page the error is shown inline in red; on any other page it
            // appears as a warning message box owned by this form.
            if (errorMessage != null)
            {
                if (wizard.Page == jabberWizardPageRegisterForm)
                {
                    Common.UI.Marshalling.SafeInvoke(wizard, delegate
                    {
                        jabberWizardPageRegisterForm_SetStatus(errorMessage, JabberStatusType.Error);
                    });
                }
                else
                {
                    MailClient.Common.UI.MessageBox.Show(this, errorMessage, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void CancelRegistrator()
        {
            // The field is nulled after Dispose, so repeated calls do nothing.
            if (registrator != null)
            {
                registrator.Dispose();
                registrator = null;
            }
        }

        #endregion Jabber handling

        #region Jabber Register Account

        /// <summary>
        /// Uses the plain Status type, which shows no waiting animation and uses the theme
        /// foreground color; null hides the status table.
        /// </summary>
        private void jabberWizardPageRegisterForm_SetStatus(string status)
        {
            jabberWizardPageRegisterForm_SetStatus(status, JabberStatusType.Status);
        }

        private void jabberWizardPageRegisterForm_SetStatus(string status, JabberStatusType action)
        {
            if (status != null)
            {
                label_jabberRegisterForm_Waiting.Text = status;
                // Crimson marks errors; Status and Action use the active theme's foreground.
                label_jabberRegisterForm_Waiting.ForeColor = action == JabberStatusType.Error ? Color.Crimson : Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(this).FormForeground;
                // The waiting animation appears only for Action, such as while the form is being
                // submitted.
                controlWaiting_jabberRegisterForm_Waiting.Visible = action == JabberStatusType.Action;
                table_jabberRegisterForm_Waiting.Visible = true;
            }
            else
            {
                table_jabberRegisterForm_Waiting.Visible = false;
            }
        }

        private void jabberWizardPageRegisterForm_CloseFromBack(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            // Going back drops the registration and re-enables Next, which CloseFromNext may have
            // disabled.
            CancelRegistrator();
            wizard.NextEnabled = true;
        }

        /// <summary>
        /// Always stays on this page. A valid form is sent through the existing registrator with an
        /// Action status shown and Next disabled, and the outcome arrives later in
        /// JabberRegistrator_ActionExecuted. An invalid form just stays with no status change.
        /// </summary>
        private void jabberWizardPageRegisterForm_CloseFromNext(object sender, MailClient.UI.Wizard.PageEventArgs e)
        {
            if (controlJabberRegistrationForm.ValidateForm())
            {
                var regForm = new Protocols.Jabber.Registration.RegistrationForm(controlJabberRegistrationForm.FillInResponse());

                registrator.SendRegistrationForm(regForm);

                jabberWizardPageRegisterForm_SetStatus(MailClient.Resources.UI.Forms.RegisteringAccount, JabberStatusType.Action);
                wizard.NextEnabled = false;
            }
            e.Page = jabberWizardPageRegisterForm;
        }

        #endregion Jabber Register Account

        private void control_JabberRegisterNewAccount_WorkingTask_CancelButtonClicked(object sender, EventArgs e)
        {
            // Performs the same reset the status callback does, after cancelling the registration.
            CancelRegistrator();
            wizard.NextEnabled = true;
            wizard.BackEnabled = true;
            control_JabberRegisterNewAccount_WorkingTask.Visible = false;
        }

        #region Jabber
        /// <summary>
        /// The checked radio button picks the page set, and the left panel is invalidated so it
        /// repaints; with neither button checked nothing changes.
        /// </summary>
        private void updateJabberPages(object sender, EventArgs e)
        {
            if (rb_Jabber_RegisterNewAccount.Checked)
            {                
                setWizardPages("jabbernew");
                panelLeft.Invalidate();
            }
            else if (rb_Jabber_UseExistingAccount.Checked)
            {
                setWizardPages("jabberexisting");
                panelLeft.Invalidate();
            }
        }

        private void text_JabberUseExisting_JabberID_Leave(object sender, EventArgs e)
        {
            detectJabberServerAndUserName();
        }

        private void detectJabberServerAndUserName()
        {
            // Fills the fields only when autodetect is on or no username has been typed yet.
            if (cb_JabberUseExisting_AutodetectUserName.Checked || string.IsNullOrEmpty(text_JabberSelectExisting_UserName.Text))
            {
                string jabberId = text_JabberUseExisting_JabberID.Text?.Trim() ?? string.Empty;
                // Splits at the first '@': "user@host" gives host "host" and username "user",
                // while "a@b@c" gives host "b@c". Without an '@' the host is cleared and the whole
                // trimmed ID becomes the username.
                int atIndex = jabberId.IndexOf('@');

                if (atIndex != -1)
                {
                    text_JabberSelectExisting_ServerHost.Text = jabberId.Substring(atIndex + 1).Trim();
                    text_JabberSelectExisting_UserName.Text = jabberId.Substring(0, atIndex).Trim();
                }
                else
                {
                    text_JabberSelectExisting_ServerHost.Text = string.Empty;
                    text_JabberSelectExisting_UserName.Text = text_JabberUseExisting_JabberID.Text?.Trim() ?? string.Empty;
                }
            }
        }

        private void cb_JabberUseExisting_AutodetectUserName_CheckedChanged(object sender, EventArgs e)
        {
            // The fields can be edited only while autodetect is off.
            text_JabberSelectExisting_ServerHost.Enabled = !cb_JabberUseExisting_AutodetectUserName.Checked;
            text_JabberSelectExisting_UserName.Enabled = !cb_JabberUseExisting_AutodetectUserName.Checked;

            if (cb_JabberUseExisting_AutodetectUserName.Checked)
            {
                // Turning autodetect on derives the values at once, overwriting anything typed in
                // the fields.
                detectJabberServerAndUserName();
            }
        }

        #endregion Jabber
    }
}
