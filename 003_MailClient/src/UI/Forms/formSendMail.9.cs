/*
 * Event handlers and helpers for the mail compose form. Menu and toolbar handlers toggle send
 * options, keep paired menu items and buttons in step, and drive the classification and reply-to
 * drop-downs. The reply-to handlers share the replyToAddress field: it is filled by
 * FillReplyToMenu, shown by CheckSelectedReplyTo and set by ReplyTo_DropDownItemClicked. Saving as
 * a template or quick text runs the two-phase mail build before handing the result to a callback.
 * HtmlEditor_PasteNeeded chooses, in a fixed order, how clipboard data enters the editor, and
 * showSelectContact copies recipient blocks between this form and the contact picker.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using HtmlEditorControl;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.HtmlConversion;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.Storage.Snippet.Data;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.DataObjects;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.Utils;
using MailClient.Resources.UI;
using MailClient.Settings.Client;
using MailClient.Licensing;

using MessageBox = MailClient.Common.UI.MessageBox;
using Timer = System.Windows.Forms.Timer;
using TextBox = MailClient.UI.Controls.TextBox.ControlContactTextBox;
using NotImplementedException = System.NotImplementedException;
using ToolStripItemCollection = System.Windows.Forms.ToolStripItemCollection;
using ToolStripItem = System.Windows.Forms.ToolStripItem;

namespace MailClient.UI.Forms;

public partial class formSendMail
{
    private void menuItem_Send_SendAsMassMail_Click(object sender, EventArgs e)
    {
        // A restricted feature leaves the mass-mail flag unchanged, and the send button is not
        // refreshed.
        if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.MassMail))
            return;

        sendAsMassMail = !sendAsMassMail;
        UpdateSendButtonText();
    }
    
    private void menuItem_Send_DelayedSend_Click(object sender, EventArgs e)
    {
        // Both this and the main-menu handler below route to the same DelayedSend.
        DelayedSend();
    }
    
    private void menuItem_Main_Message_DelaySend_Click(object sender, EventArgs e)
    {
        DelayedSend();
    }

    private void menuItem_Main_Tools_ReadReceipt_CheckedChanged(object sender, EventArgs e)
    {
        // Copies the menu item's check state onto the toolbar button. It reads the Message menu
        // item even though the handler name says Tools.
        stripButton_ReceiptRead.Checked = menuItem_Main_Message_ReadReceipt.Checked;
    }

    private void menuItem_Main_Tools_DeliveryReceipt_CheckedChanged(object sender, EventArgs e)
    {
        stripButton_ReceiptDelivery.Checked = menuItem_Main_Message_DeliveryReceipt.Checked;
    }

    private void menuItem_Main_Message_SaveAsQuickText_Clicked(object sender, EventArgs e)
    {
        // The name from the dialog becomes the snippet's name. Cancelling returns before any mail
        // is built.
        using (FormInputBox formInput = new FormInputBox(Resources.UI.Forms.NewQuickText, Resources.UI.Forms.Name, null))
        {
            if (formInput.ShowDialog(this) != DialogResult.OK)
                return;

            CreateTemplateFromMail(t =>
            {
                var snippet = new Snippet(SnippetType.QuickText, formInput.Result, 0, true, t.Body, "");
                Program.Snippets.Add(snippet);
                // The callback is invoked from inside the long operation that
                // CreateTemplateFromMail starts, so the drop-down reload is posted back through
                // SafeBeginInvoke.
                this.SafeBeginInvoke(() => { reloadDropDownButtonQuickText(); });
            });
        }
    }

    private void menuItem_Main_Message_SaveAsTemplate_Clicked(object sender, EventArgs e)
    {
        string newName = null;
        // Keeps prompting until the user enters a name no existing template has, or cancels. The
        // comparison uses ==, so it is exact and case-sensitive. For example, "Weekly" clashes
        // with an existing "Weekly" but not with "weekly".
        while (true)
        {
            using (FormInputBox dialog = new FormInputBox(Resources.UI.Forms.NewTemplate, Resources.UI.Forms.Name, null))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                newName = dialog.Result;
                if (Program.Templates.Any(t => t.Name == newName))
                {
                    MessageBox.Show(this, string.Format(Resources.UI.Forms.TemplateAlreadyExistsText, newName), Resources.UI.Forms.TemplateAlreadyExistsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Continue leaves the using block, so this dialog is disposed and a fresh one
                    // is opened on the next pass.
                    continue;
                }
            }
            break;
        }

        if (newName == null)
            return;

        CreateTemplateFromMail(t =>
        {
            t.Name = newName;
            // The subject is read from the text box here rather than taken from the built mail.
            t.Subject = textSubject.Text;
            Program.Templates.Add(t);
        });
    }

    private void CreateTemplateFromMail(Action<Template> completed)
    {
        // Phase 1 gathers data on the UI side and hands a list to the callback. Only its first
        // entry is used. A null or empty list means completed is never called.
        CreateMailPhase1GUI(true, true, mailPhase1 =>
        {
            try
            {
                CreateMailPhase1Data actualMailPhase1 = null;
                if (mailPhase1 != null && mailPhase1.Count > 0)
                    actualMailPhase1 = mailPhase1[0];

                if (actualMailPhase1 != null)
                {
                    // The long operation is started through SafeBeginInvoke. Phase 2 then builds
                    // the mails inside that operation.
                    this.SafeBeginInvoke(() =>
                    {
                        Program.LongOperationService.InitOperation(
                            Resources.UI.Forms.SavingDraft, () =>
                            {
                                foreach (var mail in
                                         CreateMailPhase2Background(true, true, actualMailPhase1, false, false))
                                {
                                    // completed runs once for every built mail that FromMail
                                    // converts to a non-null template. Mails it cannot convert are
                                    // skipped.
                                    var template = Mail.PlatformTemplateExtensions.FromMail(mail);
                                    if (template != null)
                                        completed(template);
                                }
                            });
                    });
                }
            }
            catch
            {
            }
        });
    }

    private void controlMessageEditor_FormattingApplied(object sender, EventArgs e)
    {
        // plain text mode does not support formatting, switch to HTML then
        setMessageFormat(UI.Mail.MessageFormatType.HTML);
    }

    private void menuItem_Main_Message_DropDownOpening(object sender,
        EventArgs e)
    {
        // The tag submenu is limited to the account that owns the selected account's Sent folder.
        // When there is no account or no Sent folder, Accounts is null.
        var sentFolder = SelectedAccount?.GetSpecialFolder(SpecialFolderType.Sent);
        menuItem_Main_Message_FollowUp.Checked = stripButton_Flag.Checked;
        menuItem_Main_Message_Tag.ParentItemType = ItemType.Mail;
        menuItem_Main_Message_Tag.Accounts = sentFolder == null
            ? null
            : new HashSet<IAccount> { sentFolder.Account };
        menuItem_Main_Message_Tag.RefreshSubmenu();
        if (Program.MailClassificationFeature.ReclassificationEnabled)
        {
            var selectedAccount = stripButton_Accounts.SelectedAccount;
            // A null account also passes this test, because null "is not true". It then goes on to
            // the EWS check.
            if (selectedAccount?.IsGoogle() is not true)
            {
                if (!IsEwsAccount(stripButton_Accounts.SelectedAccount))
                {
                    // display menu only if reclassification is enabled
                    menuItem_Main_Message_Classification.Visible = true;
                }
                else
                {
                    menuItem_Main_Message_Classification.Visible = false;
                }
            }
            else
            {
                menuItem_Main_Message_Classification.Visible = false;
            }
        }
        else
        {
            menuItem_Main_Message_Classification.Visible = false;
        }

        menuItem_Main_Message_SendMassMail.Checked = sendAsMassMail;
        // A sendLaterSelectedOption value of -1, cast to int, counts as no delayed send. Any other
        // value shows the item as checked.
        menuItem_Main_Message_DelayedSend.Checked = (int)sendLaterSelectedOption != -1;
    }

    private void FillClassificationsToMenu(ToolStripDropDown dropDown)
    {
        ToolStripItemCollection itemCollection = dropDown.Items;
        // prevent menu item placement
        // refresh fill after this whole operation
        // => prevent the window shaking 
        dropDown.SuspendLayout();
        // Every enum value except None is listed, sorted by GetNaturalOrder rather than by numeric
        // value.
        IEnumerable<MailClassification> classifications =
            Enum.GetValues<MailClassification>().Except([MailClassification.None])
                .OrderBy(c => c.GetNaturalOrder());
        foreach (MailClassification classification in classifications)
        {
            ToolStripMenuItemEx item = new ToolStripMenuItemEx(classification.GetDisplayName())
            {
                Tag = (object)classification,
                Checked = this.Classification == classification
            };
            itemCollection.Add(item);
        }

        dropDown.ResumeLayout();
    }

    private void menuItem_Main_Message_Classification_DropDownOpening(object sender, EventArgs e)
    {
        // The ?? binds tighter than the conditional. A menu item therefore uses its own
        // DropDownItems, and any other sender tries ControlToolStripButton and then
        // MailType_SenderToolStripSplitButton2. A sender of any other type ends with null.
        ToolStripItemCollection itemCollection = sender as ToolStripMenuItem != null
                                                     ? (sender as ToolStripMenuItem)?.DropDownItems
                                                     : (sender as ControlToolStripButton)?.DropDownItems
                                                     ?? (sender as MailType_SenderToolStripSplitButton2)
                                                     ?.DropDownItems;
        if (itemCollection == null)
            return;
        foreach (object obj in (ArrangedElementCollection)itemCollection)
        {
            if (obj is ToolStripMenuItem toolStripMenuItem)
            {
                if (!(toolStripMenuItem.Tag is MailClassification tag))
                    continue;
                // Check marks and texts are refreshed on every opening, so they follow
                // Classification changes made elsewhere.
                toolStripMenuItem.Checked = tag == this.Classification;
                toolStripMenuItem.Text = tag.GetDisplayName();
            }
        }
    }

    private void menuItem_Main_Message_Classification_DropDownItemClicked(object sender,
        ToolStripItemClickedEventArgs e)
    {
        MailClassification classificationFromItem;

        // Only items built by FillClassificationsToMenu, which carry a MailClassification tag, are
        // acted on.
        if (e.ClickedItem is not ToolStripMenuItemEx { Tag: MailClassification tag })
            return;

        classificationFromItem = tag;
        // if the item is already set, set to None
        if (this.Classification != classificationFromItem)
            this.Classification = classificationFromItem;
        else
            this.Classification = MailClassification.None;
    }

    private void menuItem_Main_Message_FollowUp_Click(object sender, EventArgs e)
    {
        // The flag is set to the opposite of the menu item's current check state.
        stripButton_Flag.Checked = !menuItem_Main_Message_FollowUp.Checked;
    }

    private void stripButton_Save_Click(object sender, EventArgs e)
    {
        // The empty completion callback means nothing else happens once the draft is saved.
        SaveAsDraft(() =>
        {
        });
    }

    private void stripButton_Spellcheck_Click(object sender, EventArgs e)
    {
        controlMessageEditor.ShowSpellCheckForm();
    }

    private void stripButton_Print_Click(object sender, EventArgs e)
    {
        Print(true);
    }

    private void menuItem_Format_Html_Click(object sender, EventArgs e)
    {
        SetMessageFormat(UI.Mail.MessageFormatType.HTML);
    }

    private void menuItem_Format_Plaintext_Click(object sender, EventArgs e)
    {
        SetMessageFormat(UI.Mail.MessageFormatType.PlainText);
    }

    private void stripButton_ReplyTo_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // The same drop-down can open from the toolbar button or from a menu item, and both
        // refresh their own items. Senders of other types are ignored.
        if (sender is ControlToolStripButton control)
        {
            CheckSelectedReplyTo(control.DropDownItems);
        }
        else if (sender is ToolStripMenuItem menu)
        {
            CheckSelectedReplyTo(menu.DropDownItems);
        }
    }

    private void menuItem_Main_Message_SendReplies_DropDownOpening(object sender, EventArgs e)
    {
        CheckSelectedReplyTo(menuItem_Main_Message_SendReplies.DropDownItems);
    }

    private void CheckSelectedReplyTo(ToolStripItemCollection items)
    {
        // An explicit reply-to address wins. Without one, the selected sending address is shown as
        // the reply-to.
        var selected = replyToAddress ?? SelectedAddress;
        bool atLeastOneChecked = false;
        foreach (object item in items)
        {
            if (item is ToolStripMenuItem toolStripMenuItem)
            {
                if (toolStripMenuItem.Tag is MailAddress mailAddress)
                {
                    toolStripMenuItem.Checked = mailAddress.EqualAddress(selected);
                    atLeastOneChecked |= toolStripMenuItem.Checked;
                }
                else if (toolStripMenuItem.Tag is string id && id == REPLY_TO_CUSTOM_ID)
                {
                    // Custom is checked only when no address item before it matched and something
                    // is selected. This depends on Custom being added after the address items, as
                    // FillReplyToMenu does. For example, with items a@x and b@x: if the selection
                    // is a@x, a@x is checked; if it is c@y, Custom is checked and reads "Custom
                    // (c@y)".
                    var wasChecked = !atLeastOneChecked && selected != null;
                    toolStripMenuItem.Checked = wasChecked;
                    toolStripMenuItem.Text = wasChecked ? $"{Resources.UI.Forms.Custom} ({selected?.Address})" : Resources.UI.Forms.Custom;
                }
            }
        }
    }

    private void ReplyTo_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (e.ClickedItem?.Tag is string tag && tag == REPLY_TO_CUSTOM_ID)
        {
            bool retry;
            // The prompt is prefilled with the current reply-to address, or left empty when there
            // is none.
            var defaultValue = replyToAddress?.Address ?? string.Empty;
            do
            {
                retry = false;
                using (FormInputBox inputBox = new FormInputBox(Resources.UI.Forms.EnterEmailAddress, Resources.UI.Forms.EnterReplyToAddress, defaultValue))
                {
                    if (inputBox.ShowDialog(this) == DialogResult.OK)
                    {
                        defaultValue = inputBox.Result;
                        // The loop repeats while the regular expression finds no address in the
                        // input, and the next prompt shows the rejected text. Cancelling ends the
                        // loop and leaves replyToAddress unchanged.
                        retry = HtmlConversion.HtmlConversion.EmailOnlyDetectionRegularExpression.Matches(inputBox.Result).Count == 0;
                        MailAddress.TryCreateFromDisplay(inputBox.Result, out MailAddress mailAddress);
                        // The error is shown when either the regex finds nothing or no MailAddress
                        // can be built from the display text. Only a valid entry is stored.
                        if (retry || mailAddress == null)
                        {
                            MessageBox.Show(this, Resources.UI.Forms.TheAddressYouEnteredIsInvalid, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            replyToAddress = mailAddress;
                        }
                    }
                }
            } while (retry);
        }
        else
        {
            // Any item whose tag is not a MailAddress sets the reply-to to null.
            replyToAddress = e.ClickedItem?.Tag as MailAddress;
        }

        if (sender == stripButton_ReplyTo)
        {
            // Only the toolbar button reflects the result. Menu-item senders leave its check state
            // as it is.
            stripButton_ReplyTo.Checked = replyToAddress != null;
        }
    }

    private void StripButton_ReplyTo_Click(object sender, EventArgs e)
    {
        // A checked button acts as a clear. An unchecked one opens the drop-down so an address can
        // be picked.
        if (stripButton_ReplyTo.Checked)
        {
            stripButton_ReplyTo.Checked = false;
            replyToAddress = null;
        }
        else
        {
            stripButton_ReplyTo.ShowDropDown();
        }
    }

    private void stripButton_Translate_Click(object sender, EventArgs e)
    {
        menuItem_Main_Tools_Translate_Click(sender, e);
    }

    /// <summary>
    /// This function decides wheter to use paste mode PasteFormat, InsertImage or InsertHtml.
    /// Setting PasteFormat tells the browser that this function should provide functionality for each format present in clipboard taking advantage of the web browser. Using PasteFormat is basically preferred over others.
    /// </summary>
    private void HtmlEditor_PasteNeeded(object sender, HtmlEditorControl.PasteNeededEventArgs e)
    {
        // An open at-mention popup gets the paste first. If it consumes the paste, the editor does
        // nothing further.
        if (atMentionPopupHelper.Visible && atMentionPopupHelper.Paste())
        {
            e.Mode = PasteMode.Handled;
            return;
        }

        try
        {
            var dataObject = BaseDataObject.GetClipboardDataObject();

            // These flags are computed once and then tested in a fixed order. The first branch
            // that matches decides the paste mode.
            var chromeVectorImageInClipboard = ControlHtmlEditor.ClipboardContainsChromeImage();
            var clipboardDataIsFromMailcloud = CanPasteFromDataObject(dataObject);
            // The "HTML Format", "Rich Text Format", "FileDrop" and similar names are standard
            // clipboard format identifiers.
            var htmlOrText = dataObject.GetDataPresent("HTML Format") || dataObject.GetDataPresent("Rich Text Format");
            var hasFileDrop = dataObject.GetDataPresent("FileDrop") || dataObject.GetDataPresent("FilePromise");
            var hasImage = dataObject.GetDataPresent("Bitmap") || dataObject.GetDataPresent("EnhancedMetafile");

            // on macOS even images are represented as FileDrop and HTML
            if (htmlOrText && !chromeVectorImageInClipboard && !clipboardDataIsFromMailcloud && e.PreferredPasteFormat != PasteFormat.Text)
            {
                // HTML or RTF content is passed through unless it is a Chrome vector image,
                // CanPasteFromDataObject accepts it, or plain text was requested. In HTML mode the
                // browser's format-aware paste is used; in plain-text mode the Html mode is used.
                e.Mode = MessageFormat == UI.Mail.MessageFormatType.HTML ? PasteMode.Format : PasteMode.Html;
            }
            else if (dataObject.GetDataPresent("Text") && !chromeVectorImageInClipboard && !clipboardDataIsFromMailcloud && e.PreferredPasteFormat != PasteFormat.Text)
            {
                e.Mode = PasteMode.Html;
            }
            else if (hasImage && !hasFileDrop)
            {
                // Only reached for Bitmap or EnhancedMetafile data without file drops. The image
                // is written to a PNG file with a random name and inserted from there.
                using var image = UIUtils.GetImageFromDataObject(dataObject);

                try
                {
                    if (image is not null)
                    {
                        var fileName = TemporaryFilesManager.GetTemporaryFileName(
                            Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png");
                        // temporaryFiles is shared, so adding to it is locked. The file is
                        // recorded before it is written, so it is tracked even if saving fails.
                        lock (temporaryFiles)
                        {
                            temporaryFiles.Add(fileName);
                        }

                        try
                        {
                            UIUtils.SaveImageToFile(image, fileName, ImageFormat.Png);
                        }
                        catch
                        {
                            // If the image cannot be written, the paste ends here without setting
                            // e.Mode.
                            return;
                        }

                        if (messageFormat == UI.Mail.MessageFormatType.PlainText)
                        {
                            // A plain-text message is switched to HTML first, and the image is
                            // inserted in the callback once the switch finishes.
                            SetMessageFormat(UI.Mail.MessageFormatType.HTML,
                                () => { controlMessageEditor.WebBrowser.InsertImage(fileName); });
                        }
                        else
                        {
                            controlMessageEditor.WebBrowser.InsertImage(fileName);
                        }
                    }
                }
                catch (ExternalException)
                {
                }
            }
            else if (dataObject.GetDataPresent("FileDrop"))
            {
                if (dataObject.GetData("FileDrop") is string[] files)
                {
                    var attachments = new List<string>();
                    foreach (var file in files)
                    {
                        // Files with an image extension are inserted inline. All other files are
                        // collected and attached in a single call afterwards.
                        if (BaseUtils.IsImage(Path.GetExtension(file)))
                        {
                            controlMessageEditor.WebBrowser.InsertImage(file);
                        }
                        else
                        {
                            attachments.Add(file);
                        }
                    }

                    if (attachments.Count > 0)
                    {
                        AddAttachmentsSafe([.. attachments]);
                    }
                }
                else
                {
                    // on macOS, when pasting from, e.g., Safari omnibox, result contains stringified NSURL from which it is not possible to parse real URL of pasted element, so it ends up in this branch
                    PasteFromDataObject(dataObject);
                }
                // The FileDrop branch always marks the paste as handled, even when
                // PasteFromDataObject was used for non-array data.
                e.Mode = PasteMode.Handled;

            }
            else if (PasteFromDataObject(dataObject))
            {
                e.Mode = PasteMode.Handled;
            }
            else
            {
                // When nothing else matched, the editor's own format-aware paste is left to handle
                // the data.
                e.Mode = PasteMode.Format;
            }
        }
        catch (ExternalException exc)
        {
            // Clipboard access failures surface as ExternalException. The user is told, and the
            // paste falls back to the editor's format-aware mode.
            MessageBox.Show(Resources.UI.Forms.PasteOperationFailed, Resources.UI.Forms.PasteFailed,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Mode = PasteMode.Format;
        }
    }

    private void HtmlEditor_InsertFileNeeded(object sender, EventArgs e)
    {
        browseAttachment();
    }

    private void HtmlEditor_Modified(object sender, EventArgs e)
    {
        updateLastChangeTime();
    }

    private void setRelatedFormatMenuItem(UI.Mail.MessageFormatType type, bool value)
    {
        // Each format has two menu items, one in the main Message menu and one in the format menu,
        // and both are set together. Any other format type throws.
        switch (type)
        {
            case UI.Mail.MessageFormatType.HTML:
                menuItem_Main_Message_Format_HTML.Checked = value;
                menuItem_Format_Html.Checked = value;
                break;

            case UI.Mail.MessageFormatType.PlainText:
                menuItem_Main_Message_Format_PlainText.Checked = value;
                menuItem_Format_Plaintext.Checked = value;
                break;

            default:
                throw new NotImplementedException("Unknown Message Format Type");
        }
    }

    private void FillReplyToMenu(ToolStripDropDown dropDown)
    {
        // add to DropDown:
        var itemCollection = dropDown.Items;
        dropDown.SuspendLayout();

        // One reply-to entry is made for every sender in the accounts drop-down. It is tagged with
        // that sender's address and checked when it matches the selected account and address.
        foreach (ToolStripItem item in stripButton_Accounts.DropDownItems)
        {
            if (item.Tag is ControlToolStripButtonAccounts<MailAccount>.AccountTuple tag)
            {
                itemCollection.Add(new ToolStripMenuItem(item.Text)
                {
                    Tag = tag.Tag.Sender,
                    Checked = tag.Account == stripButton_Accounts.SelectedAccount && tag.Tag == stripButton_Accounts.SelectedMailAddress
                });
            }
        }
        // Custom is added, after a separator, only when the drop-down already holds items. With no
        // senders, the menu stays empty.
        if (itemCollection.Count > 0)
        {
            itemCollection.Add(new ToolStripSeparator());
            itemCollection.Add(new ToolStripMenuItem(Resources.UI.Forms.Custom)
            {
                Tag = REPLY_TO_CUSTOM_ID
            });
        }

        dropDown.ResumeLayout();
    }

    private void updateRecipientsHistory()
    {
        // The history is only kept when the CreateRecipientsHistory setting is on.
        if (!Program.Settings.CreateRecipientsHistory)
            return;

        // The text is read with distribution lists included. The To, CC and BCC entries are then
        // concatenated in that order.
        var to = MailAddressCollection.FromDisplay(textTo.GetTextWithDistributionLists());
        var cc = MailAddressCollection.FromDisplay(textCC.GetTextWithDistributionLists());
        var bcc = MailAddressCollection.FromDisplay(textBCC.GetTextWithDistributionLists());

        List<MailAddress> addresses = [.. to, .. cc, .. bcc];

        // The addresses are gathered on the UI thread, and only the history update runs on the
        // thread pool.
        Task.Run(() => { ContactUtils.UpdateRecipientsHistory(addresses, (AccountManager)Program.AccountManager); });
    }

    private void updateTitle()
    {
        // An empty subject shows the no-subject placeholder in the window title.
        this.Text = string.Format(Resources.UI.Forms.formSendMailTitle,
            (textSubject.Text == "" ? Resources.UI.Forms.formSendMailNoSubject : textSubject.Text));
    }

    private void updateLastChangeTime()
    {
        // The time is stored in UTC, so local clock or time-zone changes do not affect it.
        lastChangeTime = DateTime.UtcNow;
    }

    private void showSelectContact(formSelectContact.ActiveMailField field)
    {
        using (formSelectContact f = new formSelectContact(formSelectContact.SelectContactType.SendMail, allowEdit: true))
        {
            f.ActiveField = field;

            // Copy to the child dialog
            copyTextBlocks(textTo, f.textTo);
            copyTextBlocks(textCC, f.textCC);
            copyTextBlocks(textBCC, f.textBCC);

            // The flag stays set for as long as the contact picker is open. It is cleared once the
            // dialog closes, whatever the result.
            formSelectContactShown = true;

            // And run the dialog
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Copy back to parent dialog
                copyTextBlocks(f.textTo, textTo);

                // The CC and BCC block counts are taken before copying back. If either changes,
                // for example CC going from 0 blocks to 1, ShowCcBcc is called so the fields are
                // shown.
                var count = textCC.TextBlocks.Count;
                var bccCount = textBCC.TextBlocks.Count;

                copyTextBlocks(f.textCC, textCC);
                copyTextBlocks(f.textBCC, textBCC);

                if (count != textCC.TextBlocks.Count ||
                    bccCount != textBCC.TextBlocks.Count)
                    ShowCcBcc();
            }

            formSelectContactShown = false;
        }
    }

    /// <summary>
    /// The destination's blocks are replaced as a whole. Contact blocks are rebuilt against the
    /// destination text box and keep their chosen email when one is set; other blocks are copied
    /// with Copy.
    /// </summary>
    private static void copyTextBlocks(TextBox source, TextBox destination)
    {
        var list = new List<MailClient.Common.UI.Controls.ControlTextBox.TextBlock>();
        foreach (var block in source.TextBlocks)
        {
            if (block is ContactTextBlock)
            {
                ContactTextBlock contactBlock = (ContactTextBlock)block;
                if (contactBlock.Email == null)
                    list.Add(new ContactTextBlock(destination, contactBlock.Contact));
                else
                    list.Add(new ContactTextBlock(destination, contactBlock.Contact, contactBlock.Email));
            }
            else
            {
                list.Add(block.Copy());
            }
        }
        destination.TextBlocks = list;
    }

    private void ToPlain(Action onFinished)
    {
        updateLastChangeTime();

        // The script gathers the "original" attribute of every emoticon span, then the alt text of
        // every image, in document order. The trailing result expression is the value the
        // evaluation returns.
        string getAllText = @"
								var result = new Array(); 
								var spans = document.querySelectorAll('span.emoticon'); 
									for(i = 0;i < spans.length; i++){
										result.push(spans[i].getAttribute('original')); 
									}

								var images = document.getElementsByTagName('IMG'); 
								for(i = 0;i < images.length; i++){ 
									result.push(images[i].alt);
								} 
								result;";

        controlMessageEditor.WebBrowser.EvaluateJavaScript(getAllText, (response) =>
        {
        });
    }
}
