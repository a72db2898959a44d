/*
 * Routes clipboard and drag-and-drop data into the message being composed, and keeps the sign and
 * encrypt toolbar buttons in step with the sending address. PasteFromDataObject tests the data
 * object's formats in a fixed order. Each match turns into attachments, recipients in a contact
 * box, inline images or temporary files, and the first match that handles the data returns.
 * UpdateCryptoUI sets button visibility and checked state from the address's signing/encryption
 * preset, then starts the certificateLoader background worker or cancels a running one. When it
 * cancels, it parks the address in PendingCertificateSelectionAddress for
 * RunPendingCertificateSelection to restart with. The encryptSignCheckedChanging flag marks
 * changes made by code, so the CheckedChanged handlers do not record them as the user's choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.ErrorReporter;
using MailClient.Filters;
using MailClient.HtmlOperations;
using MailClient.Mail;
using static MailClient.Mail.MailComposer;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.UI.DataObjects;
using MailClient.UI.Mail.Composing;
using MailClient.Utils;
using MailClient.VObject;
using Microsoft.Extensions.DependencyInjection;
using Message = MailClient.Mail.Message;

namespace MailClient.UI.Forms
{
    public partial class formSendMail : BorderlessBaseFormWithToolbar, 
        Categories.ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
    {
        public void ShowCcBcc()
        {
            // Layout is suspended so the visibility and size changes below are laid out in one
            // pass instead of after each assignment.
            SuspendLayout();
            this.textTo.ContainedControl.Visible = false;
            this.toolStripLookButtonCc.Visible = this.toolStripLookButtonBcc.Visible = this.textCC.Visible = this.textBCC.Visible = true;


            // Gives the Cc and Bcc lookup buttons a minimum height equal to the subject box's
            // current height.
            this.toolStripLookButtonCc.MinimumSize = this.toolStripLookButtonBcc.MinimumSize = new Size(0, this.textSubject.Height);
            ResumeLayout();
        }
        
        /// <summary>
        /// Returns true when a recognised format was handled, even if errors were shown along the
        /// way. It returns false when no format matched, when temp-file saving failed, or after the
        /// file-promise branch. The checks run in order: mail attachments, attachment descriptors,
        /// mail items, schedule objects, contacts, notes, then files.
        /// </summary>
        public bool PasteFromDataObject(IDataObject dataObject)
        {
            // Set when the data is both a mail-attachment object and an attachment data object, so
            // that after the first branch the descriptor branch also runs instead of returning.
            var canAddAA = false;
            if (MailAttachmentDataObject.IsMailAttachmentDataObject(dataObject))
            {
                try
                {
                    // Attachments are collected first and added in one AddAttachments call, so an
                    // exception partway through the loop means none of them are added.
                    var newAttachments = new List<Attachment>();

                    //inner attachment can be currently represented attachment, in such case creation clone is needed
                    //the normal cloning with forwarded itemms and the cloning with right attachment selected
                    //in this case we clone atachments
                    foreach (var att in MailAttachmentDataObject.GetAttachments(dataObject))
                    {
                        // An attachment already in controlAttachments (compared with ==) is
                        // skipped, so pasting the window's own attachment back does not duplicate
                        // it.
                        var attFound = false;
                        foreach (var attAttached in controlAttachments.Attachments)
                            if (attAttached == att)
                            {
                                attFound = true;
                                break;
                            }

                        if (attFound)
                            continue;

                        // CreateAttachmentClone can yield null; such entries are left out of the
                        // batch.
                        var attachment = CreateAttachmentClone(att);
                        if (attachment != null)
                            newAttachments.Add(attachment);
                    }

                    AddAttachments(newAttachments);
                }
                catch (MailClient.Storage.Application.Mail.NotDownloadedException ex)
                {
                    // The three handled exception types only produce a warning box; any other
                    // exception leaves this method.
                    Common.UI.MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (ObjectDisposedException ex)
                {
                    Common.UI.MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (IOException ex)
                {
                    Common.UI.MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Data carrying only the mail-attachment format is finished here and reports
                // success even if a warning was shown.
                canAddAA = AttachmentDataObject.IsAttachmentDataObject(dataObject);
                if (!canAddAA)
                    return true;
            }

            if (canAddAA || AttachmentDataObject.IsAttachmentDataObject(dataObject))
            {
                var attachments = new List<FileDescriptor>();
                try
                {
                    // If reading the descriptors throws, the list stays empty, the loop below does
                    // nothing and the method still returns true.
                    attachments = AttachmentDataObject.GetFileDescriptors(AttachmentDataObject.GetAttachments(dataObject));
                }
                catch (Exception ex)
                {
                    Common.UI.MessageBox.Show(this, Resources.UI.Forms.ErrorAddingAttachmentTitle + Environment.NewLine + ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                foreach(var attachment in attachments)
                {
                    try
                    {
                        // Stream and name are fetched per descriptor, so one unreadable item shows
                        // an error and the loop moves on to the next.
                        Stream stream = null;
                        string name = null;
                        try
                        {
                            stream = attachment.GetStream();
                            name = attachment.Name;
                        }
                        catch (Exception ex)
                        {
                            Common.UI.MessageBox.Show(this, Resources.UI.Forms.ErrorAddingAttachmentTitle+Environment.NewLine+ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            continue;
                        }
                        
                        var mimePart = new MimePart(stream);
                        // The MIME type comes from the file name alone, for example "report.pdf"
                        // gives an application type while "mail.eml" maps to a message type.
                        mimePart.MediaType = Utils.Utils.MimeTypeFromFilename(name);
                        // Message and multipart types are replaced with application/octet-stream,
                        // so the pasted file is attached as an opaque binary part rather than as
                        // nested MIME structure.
                        if (mimePart.ContentType.Type == "message" || mimePart.ContentType.Type=="multipart")
                        {
                            mimePart.MediaType = "application/octet-stream";
                        }
                        mimePart.Name = name;
                        mimePart.ContentDisposition = new ContentDisposition("attachment");
                        mimePart.ContentDisposition.FileName = mimePart.Name;
                        // Every pasted file is sent Base64 encoded whatever its type.
                        mimePart.ContentTransferEncoding = ContentTransferEncoding.Base64;
                        //If it's text file, retrieve charset from the stream.
                        if (mimePart.ContentType.Type.Equals("text", StringComparison.OrdinalIgnoreCase))
                        {
                            // For text parts the charset is detected from the content itself and
                            // its header name is written into the Content-Type; the stream opened
                            // for detection is disposed at the end of the block.
                            using (var cs = mimePart.ContentStream)
                            {
                                var enc = CharsetEncoding.GetEncoding(cs, true);
                                mimePart.CharSet = enc.HeaderName;
                            }

                            
                        }
                        AddAttachment(mimePart);
                    }
                    catch (IOException ex)
                    {
                        Common.UI.MessageBox.Show(this, Resources.UI.Forms.ErrorAddingAttachmentTitle + Environment.NewLine + ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                return true;
            }

            if (MailDataObject.IsMailDataObject(dataObject, false))
            {
                var newAttachments = new List<Attachment>();

                // The mails are materialised into an array before the long-operation callback runs
                // over them.
                var mails = MailDataObject.GetMails(dataObject).ToArray();
                // Each mail is converted separately; a failure on one is reported and the rest are
                // still attached.
                Program.LongOperationService.InitOperation(Resources.UI.Mail.OpeningAttachment,
                    () =>
                    {
                        foreach (var mail in mails)
                        {
                            try
                            {
                                newAttachments.Add((Attachment)Attachment.Create(mail));
                            }
                            catch (IOException ex)
                            {
                                // The error box is marshalled to the UI thread with SafeInvoke
                                // because this lambda runs inside the long operation.
                                this.SafeInvoke(() =>
                                    Common.UI.MessageBox.Show(
                                        this,
                                        string.Format(Resources.UI.Forms.AttachingMessagesError, mail.Envelope.Subject.Trim(), ex.Message),
                                        Resources.UI.Forms.ErrorTitle,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error));
                            }
                        }
                    });
                
                
                // Adds whatever newAttachments holds once InitOperation has returned.
                AddAttachments(newAttachments);

                return true;
            }

            if (ScheduleDataObject.IsScheduleDataObject(dataObject, false))
            {
                foreach (var scheduleObject in ScheduleDataObject.GetScheduleObjects(dataObject))
                {
                    // Each schedule object is serialised as its full calendar (CalendarScope.All),
                    // encoded as UTF-8 and attached as text/calendar.
                    var mimePart = new MimePart(Encoding.UTF8.GetBytes(
                            scheduleObject.GetCalendar(
                                MailClient.Schedule.CalendarScope.All).Compose()))
                    {
                        MediaType = "text/calendar",
                        CharSet = "utf-8",
                        Name = Schedule.CommonOperations.GenerateFilename(scheduleObject),
                        ContentDisposition = new ContentDisposition("attachment"),
                        ContentTransferEncoding = ContentTransferEncoding.Base64
                    };
                    // The disposition file name mirrors the part name so receiving clients show
                    // the same name; the contact and note branches below do the same.
                    mimePart.ContentDisposition.FileName = mimePart.Name;

                    AddAttachment(mimePart);
                }

                return true;
            }

            if (ContactDataObject.IsContactDataObject(dataObject, false))
            {
                // With the contact selection form open, contacts go into the contact box under the
                // cursor instead of becoming attachments.
                if (formSelectContactShown)
                {
                    var pointMouse = Control.MousePosition;
                    var controlUnderMouse = (Control)this;
                    // Walks down from the form through GetChildAtPoint, turning the screen mouse
                    // position into each control's client coordinates. It stops at the first
                    // ControlContactTextBox or when no child lies under the point.
                    do
                    {
                        var pointClient = controlUnderMouse.PointToClient(pointMouse);
                        controlUnderMouse = controlUnderMouse.GetChildAtPoint(pointClient);
                    } while (controlUnderMouse != null && !(controlUnderMouse is Controls.TextBox.ControlContactTextBox));

                    var controlCContactTextBox = controlUnderMouse as Controls.TextBox.ControlContactTextBox;
                    if (controlCContactTextBox != null)
                    {
                        // Only ContactItem instances are added; other contact types are skipped
                        // silently and the method still returns true.
                        foreach (var contact in ContactDataObject.GetContacts(dataObject))
                            if (contact is ContactItem)
                                controlCContactTextBox.AddContact(
                                    (ContactItem) contact, false);

                        return true;
                    }
                }

                // Reached when no contact box was found or the selection form is not shown: each
                // contact becomes a vCard 3.0 attachment named from its caption plus ".vcf",
                // passed through CreateValidFilename.
                foreach (var contact in ContactDataObject.GetContacts(dataObject))
                {
                    var mimePart = new MimePart(Encoding.UTF8.GetBytes(
                            contact.GetCard(new Version(3, 0)).Compose()))
                    {
                        MediaType = "text/directory",
                        CharSet = "utf-8",
                        Name = (contact.Caption + ".vcf").CreateValidFilename(),
                        ContentDisposition = new ContentDisposition("attachment"),
                        ContentTransferEncoding = ContentTransferEncoding.Base64
                    };
                    // Adds a profile parameter set to vCard on the Content-Type alongside
                    // text/directory.
                    mimePart.ContentType.Parameters["profile"] = "vCard";
                    mimePart.ContentDisposition.FileName = mimePart.Name;

                    AddAttachment(mimePart);
                }

                return true;
            }

            if (NoteDataObject.IsNoteDataObject(dataObject, false))
            {
                // Each note's vNote is composed and attached as UTF-8 text/x-vnote, named from its
                // title plus ".note".
                foreach (var note in NoteDataObject.GetNotes(dataObject))
                {
                    var mimePart = new MimePart(Encoding.UTF8.GetBytes(
                            note.vNote.Compose()))
                    {
                        MediaType = "text/x-vnote",
                        CharSet = "utf-8",
                        Name = (note.Title + ".note").CreateValidFilename(),
                        ContentDisposition = new ContentDisposition("attachment"),
                        ContentTransferEncoding = ContentTransferEncoding.Base64
                    };
                    mimePart.ContentDisposition.FileName = mimePart.Name;

                    AddAttachment(mimePart);
                }

                return true;
            }


            if (FileDataObject.IsFilePromise(dataObject))
            {
                // Promised files come in through the callback in PasteFromFilePromise; this branch
                // then continues to the final return false.
                PasteFromFilePromise(dataObject);
            }
            else if (FileDataObject.IsFileDataObject(dataObject))
            {
                string[] fileNames = null;
                try
                {
                    // Copies the dropped files to temporary paths; on failure the error is shown
                    // and reported, fileNames stays null and the method returns false.
                    fileNames = FileDataObject.SaveFilesToTemp(this, dataObject);
                }
                catch (Exception ex)
                {
                    Common.UI.MessageBox.Show(this, Resources.UI.Forms.ErrorAddingAttachmentTitle+Environment.NewLine+ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Program.ErrorReporterFactory.Create().ReportException(ex);
                }
                if (fileNames != null)
                {
                    AddFilesAsAttachmentsOrAsImages(fileNames);
                    return true;
                }
            }

            // No known format matched.
            return false;
        }

        /// <summary>
        /// The callback runs once per received path and does nothing once the form is disposed, so
        /// files that arrive late are not added to a closed window.
        /// </summary>
        private bool PasteFromFilePromise(IDataObject dataObject, bool pasteImagesToBrowser=true)
        {
            return FileDataObject.ReceivePromisedFiles(dataObject, (path) =>
            {
                if(!IsDisposed)
                    AddFilesAsAttachmentsOrAsImages(new[] { path }, pasteImagesToBrowser);
            });
        }
        
        /// <summary>
        /// Adds file(s) as an attachment or as an image, according to file extension
        /// </summary>
        private void AddFilesAsAttachmentsOrAsImages(IEnumerable<string> attachments, bool pasteImagesToBrowser=true)
        {
            // For ["a.png", "b.pdf"] with pasteImagesToBrowser true, a.png is inserted into the
            // editor and b.pdf goes into the attachment list.
            var filesForAtt = new List<string>();

            foreach (var file in attachments)
            {
                // Image detection uses only the file extension; with pasteImagesToBrowser false
                // every file becomes an attachment.
                if (Path.GetExtension(file).IsImage() & pasteImagesToBrowser)
                {
                    controlMessageEditor.WebBrowser.InsertImage(file);
                }
                else
                {
                    filesForAtt.Add(file);
                }
            }
            
            // The non-image files are attached in a single call, and only when at least one
            // exists.
            if(filesForAtt.Count>0)
                AddAttachments(filesForAtt);
        }

        /// <summary>
        /// Accepts the same object formats as PasteFromDataObject, minus file drops and file
        /// promises. It calls most detection methods with their default arguments and passes true
        /// for notes.
        /// </summary>
        private bool CanPasteFromDataObject(IDataObject dataObject)
        {
            if (MailAttachmentDataObject.IsMailAttachmentDataObject(dataObject))
                return true;

            if (AttachmentDataObject.IsAttachmentDataObject(dataObject))
                return true;

            if (MailDataObject.IsMailDataObject(dataObject))
                return true;

            if (ScheduleDataObject.IsScheduleDataObject(dataObject))
                return true;

            if (ContactDataObject.IsContactDataObject(dataObject))
                return true;

            if (NoteDataObject.IsNoteDataObject(dataObject, true))
                return true;

            return false;
        }

        private void UpdateCryptoUI()
        {
            // Lets callers batch several changes without recomputing the crypto state and
            // restarting the certificate lookup each time.
            if (preventCryptoUiUpdate)
                return;

            var cryptoButtonsEnabled = false;
            // With an invalid sender address the buttons start disabled and no preset is
            // consulted.
            if (this.SelectedAddress != MailAddress.Invalid)
            {
                var presets = this.SelectedAccount.GetSigningEncryptionPreset(this.SelectedAddress.Address, Program.Settings);
                // Buttons are enabled only when the preset for this address has at least one
                // certificate thumbprint.
                cryptoButtonsEnabled = presets.HasAnyCertificateThumbprint;
            }

            UpdateCryptoVisibility(cryptoButtonsEnabled);
            UpdateCryptoCheckState();

            // The pending update is reset before a new lookup starts or is queued.
            this.pendingCertificateUpdate.Reset();
            if (this.certificateLoader.IsBusy)
            {
                // A running lookup is cancelled instead of waited for; the address to load next is
                // stored so RunPendingCertificateSelection can start a fresh run later.
                this.certificateLoader.CancelAsync();
                PendingCertificateSelectionAddress = this.SelectedAddress;
            }
            else
            {
               this.certificateLoader.RunWorkerAsync(new CertificateLoaderPayload(){SelectedAddress = this.SelectedAddress});
            }
        }

        private void UpdateCryptoVisibility(bool visible)
        {
            // Without thumbprints the buttons still show if this address's stored preset asks to
            // encrypt or sign; an address with no stored preset keeps them hidden.
            if (!visible)
            {
                var preset = this.SelectedAccount.MailConfiguration.SigningEncryptionPresets.ContainsKey(this.SelectedAddress.Address) ? this.SelectedAccount.MailConfiguration.SigningEncryptionPresets[this.SelectedAddress.Address] : null;
                visible = preset != null && (preset.EncryptMessages || preset.SignMessages);
            }

            if (visible)
            {
                // Both buttons always share one visibility.
                stripButton_Sign.Visibility = ToolStripItemVisibility.Visible;
                stripButton_Encrypt.Visibility = ToolStripItemVisibility.Visible;
            }
            else
            {
                stripButton_Sign.Visibility = ToolStripItemVisibility.Hidden;
                stripButton_Encrypt.Visibility = ToolStripItemVisibility.Hidden;
            }
        }

        //togglebutton check changed function for signing message
        private void StripButton_Sign_CheckedChanged(object sender, EventArgs e)
        {
            // Programmatic changes are ignored; the first user change marks signing as manually
            // chosen and updates the last change time, and the flag is not cleared anywhere here.
            if (!encryptSignCheckedChanging && !signingButtonManuallyChanged)
            {
                this.signingButtonManuallyChanged = true;
                this.updateLastChangeTime();
            }   
        }

        //togglebutton check changed function for encrypting message
        private void StripButton_Encrypt_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike signing, the last change time is not updated here, and the certificate check
            // runs on every change, including ones made by code.
            if (!encryptSignCheckedChanging && !encryptionButtonManuallyChanged)
            {
                this.encryptionButtonManuallyChanged = true;
            }

            this.CheckEncryptionCertificates();
        }
        
        /// <summary>
        ///     Sets the checked-states of the stripButton_Encrypt- and stripButton_Sign-button
        /// </summary>
        private void UpdateCryptoCheckState()
        {
            // The flag tells both CheckedChanged handlers that the following changes come from
            // code, so they do not count as manual choices; it is cleared at the end.
            encryptSignCheckedChanging = true;
            this.UpdateCryptoCheckStateBasedOnPreset();
            
            //Unless the message is forwarded, an encrypted or signed original presses the buttons automatically.
            if (sendResponseType != SendResponseType.Forward)
            {
                //Also mail can be decrypted in this time by user
                if (this.decodedMail is Mail.ICryptographicDecoder dec &&
                    dec.Info.IsEncrypted)
                {
                    // For replies and other non-forward types, a decoded original reported as
                    // encrypted checks Encrypt, and if also signed checks Sign; this block only
                    // ever checks buttons, never unchecks them.
                    stripButton_Encrypt.Checked = true;
                    if (dec.Info.IsSigned)
                    {
                        stripButton_Sign.Checked = true;
                    }
                }

                // A stored mail item is tested on two flag bits; the second bit is only looked at
                // when the first is set, mirroring the decoder case above.
                if (this.decodedMail is MailItem mailItem &&
                          ((long)mailItem.Flags & 0x1000000L) != 0)
                {
                    stripButton_Encrypt.Checked = true;
                    if (((long) mailItem.Flags & 0x800000L) != 0)
                    {
                        stripButton_Sign.Checked = true;
                    }
                }
            }

            encryptSignCheckedChanging = false;
        }

        /// <summary>
        /// A preset that enables an option always checks its button. A preset that disables it
        /// unchecks the button only if the user has not toggled it; for example, SignMessages false
        /// with Sign ticked by hand leaves Sign ticked.
        /// </summary>
        private void UpdateCryptoCheckStateBasedOnPreset()
        {
            if (this.SelectedAddress != MailAddress.Invalid)
            {
                var presets = this.SelectedAccount.GetSigningEncryptionPreset(this.SelectedAddress.Address, Program.Settings);
                if (presets.SignMessages)
                    stripButton_Sign.Checked = true;
                else if (!this.signingButtonManuallyChanged)
                    stripButton_Sign.Checked = false;
                if (presets.EncryptMessages)
                    stripButton_Encrypt.Checked = true;
                else if (!this.encryptionButtonManuallyChanged)
                    stripButton_Encrypt.Checked = false;
            }
        }

        /// <summary>
        /// Runs on the worker thread and returns the payload with signing and encryption
        /// certificate lists for the address; it gives up early if the form is disposed, the app is
        /// shutting down or the security manager is already disposed.
        /// </summary>
        private void certificateLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            var data = (CertificateLoaderPayload) e.Argument;

            if (this.IsDisposed || Marshalling.ShuttingDown)
            {
                e.Cancel = true;
                return;
            }

            MailClient.Security.SecurityManager securityManager;
            try
            {
                securityManager = Program.SecurityManager;
            }
            catch (ObjectDisposedException)
            {
                e.Cancel = true;
                return;
            }

            // Duplicates with the same thumbprint, PGP flag, issuer and subject collapse to their
            // first entry. Entries with IsPgpCertificate false come first, then newer NotBefore
            // values before older ones.
            List<MailClient.Security.Certificate> signingCertificates = securityManager
                                         .TryFindCertificatesByEmail(data.SelectedAddress,
                                             CertificateValidationOptions.AllowDatabaseLookup,
                                             CertificateFindType.Email,
                                             CertificateUseIntent.Signing, DateTime.UtcNow)
                                         .GroupBy(g => new
                                             {g.Thumbprint, g.IsPgpCertificate, g.IssuerSubjectName, g.Subject})
                                         .Select(g => g.First()).OrderBy(c => c.IsPgpCertificate)
                                         .ThenByDescending(c => c.NotBefore)
                                         .ToList();

            // Cancellation is checked between the two lookups so a superseded address does not pay
            // for the second search.
            if (this.certificateLoader.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            var encryptionCertificates = securityManager
                                         .TryFindCertificatesByEmail(data.SelectedAddress,
                                             CertificateValidationOptions.AllowDatabaseLookup,
                                             CertificateFindType.Email,
                                             CertificateUseIntent.Encryption, DateTime.UtcNow)
                                         .GroupBy(g => new
                                         {
                                             g.Thumbprint, g.IsPgpCertificate, g.IssuerSubjectName, g.Subject
                                         })
                                         .Select(g => g.First()).OrderBy(c => c.IsPgpCertificate)
                                         .ThenByDescending(c => c.NotBefore)
                                         .ToList();

            // Both lists travel back in the same payload object through e.Result.
            data.SigningCertificates = signingCertificates;
            data.EncryptionCertificates = encryptionCertificates;
            e.Result = data;
        }

        private void RunPendingCertificateSelection()
        {
            // The pending address is cleared before the worker starts, so a later call does not
            // start another lookup for the same address.
            var address = this.PendingCertificateSelectionAddress;
            this.PendingCertificateSelectionAddress = null;
            this.certificateLoader.RunWorkerAsync(new CertificateLoaderPayload(){SelectedAddress = address});
        }
    }
}
