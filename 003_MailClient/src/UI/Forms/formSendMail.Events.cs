/*
 * Handles events on the compose form: a background check of encryption certificate status, the
 * watch-for-reply toolbar button and its menu options, AI reply actions and the format button.
 * Certificate checks share a counter and a reset/set signal, so anything waiting on the signal is
 * released only after the last outstanding check finishes. The watch-for-reply handlers share one
 * rule: the toolbar button is checked unless "no notification" is selected and notify-when-replied
 * is off.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Protocols.AI;
using static MailClient.Reminders.Common;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Mail.Composing;

namespace MailClient.UI.Forms;

public partial class formSendMail
{
    private void CheckEncryptionCertificates()
    {
        if (!EncryptButtonChecked)
        {
            return;
        }

        // The signal is reset before the counter is raised, so a waiter blocks until every
        // overlapping check is done. Example: two quick calls raise the count to 2; the first
        // finishing task drops it to 1 and leaves the signal reset; the second drops it to 0 and
        // sets it.
        this.pendingCertificateRequests.Reset();
        Interlocked.Increment(ref this.pendingCertificateStatusRequests);

        // The envelope is created before the task starts, so the background work uses this object
        // and does not read the form's controls itself.
        var envelope = this.CreateEnvelope(false);

        Task.Run(async () =>
        {
            if (this.signingEncryptionComposeProcess != null)
            {
                // Showing a modal UI dialog and generating message can take a lot of time (>200ms) so
                // we can do this in the meantime
                await this.signingEncryptionComposeProcess
                    .CheckCertificateStatusAsync(envelope, this.encryptionCertificatesStatus, CancellationToken.None, false)
                    .ConfigureAwait(false);
            }

            // The decrement runs even when there is no compose process, so the counter returns to
            // zero and the signal still gets set.
            if (Interlocked.Decrement(ref this.pendingCertificateStatusRequests) == 0)
            {
                this.pendingCertificateRequests.Set();
            }
        });
    }

    private void WatchForReplyNotifyWhenRepliedChanged(object? sender, EventArgs e)
    {
        // feature is restricted
        if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.WatchForReply, true))
        {
            // A restricted licence forces the notify-when-replied option off before the button
            // state is recomputed.
            menuItem_WatchForReply_NotifyWhenReplied.Checked = false;
        }
        
        // The button is unchecked only when neither kind of notification is active.
        if(menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked && !menuItem_WatchForReply_NotifyWhenReplied.Checked)
        {
            stripButton_WatchForReply.Checked = false;
        }
        else
        {
            stripButton_WatchForReply.Checked = true;
        }
    }

    private void WatchForReplyNotifyTimeChanged(object? sender, EventArgs e)
    {
        // feature is restricted
        if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.WatchForReply, true))
        {
            stripButton_WatchForReply.Checked = false;
            return;
        }

        // Uncheck previous selection
        foreach (var toolStripMenuItem in menuItem_WatchForReply_NotifyWhenNotReplied.DropDownItems.OfType<ToolStripMenuItem>())
        {
            toolStripMenuItem.Checked = false;
            toolStripMenuItem.CheckState = CheckState.Unchecked;
        }

        // A sender that is not a menu item leaves all timed options cleared.
        if (sender is not ToolStripMenuItem source)
        {
            return;
        }

        // pick custom date
        if (sender == this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime)
        {
            using var datetimeSelectForm = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied);

            // get current date
            if (source.Tag is DateTime dateFromTag && dateFromTag != DateTime.MinValue)
            {
                datetimeSelectForm.SelectedDate = dateFromTag.ToLocalTime();
            }

            if (datetimeSelectForm.ShowDialog(this) == DialogResult.OK)
            {
                // The choice is stored in UTC and converted back to local time when the dialog
                // next opens.
                this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Tag = datetimeSelectForm.SelectedDate.ToUniversalTime();
            }
            else
            {
                // Cancelling the dialog falls back to "no notification", so some option is still
                // checked below.
                source = this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification;
            }
        }

        source.Checked = true;
        source.CheckState = CheckState.Checked;

        // The parent submenu shows as checked whenever any timed option other than "no
        // notification" is chosen.
        this.menuItem_WatchForReply_NotifyWhenNotReplied.Checked = !this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked;
        
        if(menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked && !menuItem_WatchForReply_NotifyWhenReplied.Checked)
        {
            stripButton_WatchForReply.Checked = false;
        }
        else
        {
            stripButton_WatchForReply.Checked = true;
        }
    }

    private void WatchForReplyCheckedChanged(object? sender, EventArgs e)
    {
        // feature is restricted
        if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.WatchForReply, !this.stripButton_WatchForReply.Checked))
        {
            // A restricted licence forces the button off and skips the option defaults below.
            stripButton_WatchForReply.Checked = false;
            return;
        }

        if (this.stripButton_WatchForReply.Checked)
        {
            // Check first option
            if (!this.menuItem_WatchForReply_NotifyWhenReplied.Checked && !this.menuItem_WatchForReply_NotifyWhenNotReplied.Checked)
            {
                this.menuItem_WatchForReply_NotifyWhenReplied.Checked = true;
            }

            // check that sent messages are saved
            if (!(SelectedAccount.MailConfiguration?.SaveToSent ?? false))
            {
                MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.NotifyReplyConfigurationConflict, MailClient.Resources.UI.Forms.UnsupportedFeature, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                stripButton_WatchForReply.Checked = false;
            }
        }
        else
        {
            // Turning the button off clears both options: notify-when-replied directly, and the
            // timed options by reusing the time handler with "no notification" as sender, which
            // also recomputes the button state.
            this.menuItem_WatchForReply_NotifyWhenReplied.Checked = false;
            this.WatchForReplyNotifyTimeChanged(this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification, new EventArgs());
        }
    }

    private void WatchForReplyDropDownOpening(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        var afterDayNotification = MailNotificationNotifyWhenNotRepliedOptions.Inbox_After_End_Of_Day;
        var utcTime = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(afterDayNotification);

        // Only the day-of-month of the end-of-day notify time and of the current UTC time are
        // compared; "later today" is shown only while they match.
        this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday.Visible = utcTime.Day == DateTime.UtcNow.Day;
    }

    private void menuItem_Main_Message_Tag_CategoriesChanged(object? sender, MailClient.UI.Categories.CategoryChangedEventArgs e)
    {
        this.CategoriesChanged(e);
    }

    private void AIAction(object? sender, EventArgs e)
    {
        this.ExecuteAIAction(sender, e, false);
    }

    void menuItem_AI_ReplyWithAI_Click(object? sender, EventArgs e)
    {
        if (sender is not ToolStripMenuItemEx menuItemEx)
        {
            return;
        }

        if (this.originalMail == null)
        {
            return;
        }

        // Only menu items tagged with a ReplyWithAI value trigger a reply; any other Tag does
        // nothing.
        ReplyWithAI tag;
        if (menuItemEx.Tag is ReplyWithAI tag1)
        {
            tag = tag1;
        }
        else
        {
            return;
        }

        // Get contact name for ChooseContact option
        string? contactName = null;
        // If the contact picker is cancelled, contactName stays null and the reply is still
        // created.
        if (tag == ReplyWithAI.ChooseContact)
        {
            using (var selectContactForm = new formSelectContact(formSelectContact.SelectContactType.ChooseContact, false))
            {
                if (selectContactForm.ShowDialog() == DialogResult.OK && selectContactForm.SelectedContact != null)
                {
                    var contact = selectContactForm.SelectedContact;
                    contactName = contact.Name.DisplayName ?? "";
                    if (contact.PrimaryEmail != null)
                    {
                        // A picked contact becomes text such as "Display Name (address)", or just
                        // the address in parentheses when there is no display name.
                        contactName += $" ({contact.PrimaryEmail.Email})";
                    }
                }
            }
        }

        CreateAIReply(this, this.originalMail, tag, contactName, this.SelectedAddress);
    }

    private void AIFormClosed(FormAIMAil closedForm)
    {
        if (closedForm.DialogResult != DialogResult.OK)
        {
            return;
        }

        // Plain-text newlines become <br /> tags and the [SIGNATURE] placeholder is dropped before
        // the text replaces the editor's selection.
        this.controlMessageEditor.WebBrowser.SetSelectedHtml(closedForm.textbox_GeneratedText.Text.Replace(Environment.NewLine, "<br />").Replace("[SIGNATURE]", string.Empty));
    }

    private void stripButton_Format_Click(object? sender, EventArgs e)
    {
        // A click opens the drop-down only while the button sits at the left position of its
        // strip.
        if (this.stripButton_Format.Position == ToolStripItemPosition.Left)
        {
            this.stripButton_Format.ShowDropDown();
        }
    }
}
