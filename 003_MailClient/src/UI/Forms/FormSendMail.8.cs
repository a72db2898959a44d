/*
 * Attaches files to the message being composed and routes the compose window's menu and toolbar
 * commands to the editor, send, save, format, security and importance actions. browseAttachment
 * collects paths from a file dialog and passes them to AddAttachmentsSafe. AddAttachmentsSafe asks
 * about each duplicate and about cloud storage, and sorts the files into a local list and a map of
 * attachments to cloud providers. It hands both to controlAttachments while
 * doNotRefreshAttachments is set, then runs the change handler once, which calls
 * refreshAttachments. refreshAttachments brings the shared attachmentPaths and temporaryStreams
 * dictionaries in line with what the control holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mime;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using MailClient.Abstractions.UI;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlLinkLabel;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.TaskDialog;
using MailClient.Dictionaries;
using MailClient.ErrorReporter;
using MailClient.HtmlConversion;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using static MailClient.Mail.MailComposer;
using MailClient.Protocols;
using MailClient.Protocols.AI;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.CloudStorage;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.Resources;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Snippet;
using MailClient.UI.Categories;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.Utils.Text;
using MailClient.Widget;
using Microsoft.Win32;
using Timer = System.Windows.Forms.Timer;
using MessageBox = MailClient.Common.UI.MessageBox;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using TaskDialogButton = MailClient.Common.UI.TaskDialog.TaskDialogButton;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace MailClient.UI.Forms
{
	public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
	{
		/// <summary>
		/// The answer of a cloud-attachment question: the "for all" buttons (ids 100 above Yes and No)
		/// count as Yes and No.
		/// </summary>
		private static DialogResult ToDialogResult(int option)
		{
			// DialogResult.Yes is 6 and No is 7, so YesForAll is 106 and NoForAll is 107. For
			// example, 107 is at least 106 and becomes 7 (No), while 6 or 7 pass through
			// unchanged.
			return (DialogResult)(option >= (int) DialogResult.Yes + 100 ? option - 100 : option);
		}

		/// <summary>
		/// Returns the answer for one file plus a "for all" button id that the caller passes back
		/// in for the next file, so that one "for all" click answers the rest of the batch.
		/// </summary>
		private (DialogResult Result, int? PersistentResult) AskAddCloudAttachments(string fileName, bool askMultiple, int? persistentResult)
		{
			// A "for all" answer from an earlier file skips the dialog. Its id is turned back into
			// plain Yes or No and returned unchanged.
			if (persistentResult.HasValue)
			{
				return (ToDialogResult(persistentResult.Value), persistentResult);
			}

            var dialog = new TaskDialog
            {
				Content = string.Format(Resources.UI.Forms.FileInCloudStorageShareableLinkDescription, Path.GetFileName(fileName)),
				MainIcon = MessageBoxIcon.Question,
				WindowTitle = Resources.UI.Forms.FileInCloudStorageShareableLink,
				DefaultButton = (int) DialogResult.Yes,
				VerificationFlagChecked = false,
				VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
			};
            // The "for all" buttons are offered only when the batch has more than one file.
            if (askMultiple)
            {
				dialog.Buttons = new[]
				{
					new TaskDialogButton((int) DialogResult.Yes, Common.UI.Resources.TaskDialog.Yes),
					new TaskDialogButton((int) DialogResult.Yes + 100, Common.UI.Resources.TaskDialog.YesForAll),
					new TaskDialogButton((int) DialogResult.No, Common.UI.Resources.TaskDialog.No),
					new TaskDialogButton((int) DialogResult.No + 100, Common.UI.Resources.TaskDialog.NoForAll),
				};
            }
            else
            {
				dialog.Buttons = new[]
				{
					new TaskDialogButton((int) DialogResult.Yes, Common.UI.Resources.TaskDialog.Yes),
					new TaskDialogButton((int) DialogResult.No, Common.UI.Resources.TaskDialog.No)
				};
			}
			var option = dialog.Show(this);
			// When "don't ask again" is ticked, the choice is stored as the global paste action.
			// Yes and YesForAll store SaveToCloudStorage, and every other result stores
			// DoNotSaveToCloudStorage.
			if (dialog.VerificationFlagChecked)
			{
				var result = option == (int) DialogResult.Yes || option == (int) DialogResult.Yes + 100
					? CloudStorageAttachmentPasteAction.SaveToCloudStorage
					: CloudStorageAttachmentPasteAction.DoNotSaveToCloudStorage;

				Program.Settings.CloudStorageAttachmentPasteActionOption = result;
			}

			// The second value is the option itself only for a "for all" button. For example, 106
			// gives (Yes, 106). A plain Yes gives (Yes, null), because a non-null persistentResult
			// would already have returned above.
			return (ToDialogResult(option), option >= (int) DialogResult.Yes + 100 ? option : persistentResult);
		}
		/// <summary>Attaches one file (see the overload for several).</summary>
		public void AddAttachmentsSafe(string fileName)
		{
			AddAttachmentsSafe(new[] { fileName });
		}

		/// <summary>
		/// Builds attachments for each path in order and then adds them to the attachments control
		/// in one batch. A Cancel in the duplicate dialog or an AbortedException ends the call
		/// early, and then none of the attachments built so far in this call reach the control.
		/// </summary>
		public void AddAttachmentsSafe(string[] fileNames)
		{
			// Local attachments go into attachments. tempAttachments is a scratch list that
			// catches the single attachment built for a cloud file. cloudStorageAsk carries a "for
			// all" cloud answer across iterations, and the same CreateAttachmentsContext is passed
			// to every CreateAttachmentInternal call.
			var attachments = new List<Attachment>();
			var tempAttachments = new List<Attachment>();
			var cloudAttachmentProviders = new Dictionary<Attachment, ICloudStorageProvider>();
			int? cloudStorageAsk = null; 
			var cloudStorageQueue = new CreateAttachmentsContext();
			// Set by the "Ignore all" button, so later duplicates in the same batch are added
			// without asking.
			var yesForAll = false;
            for (var i = 0; i < fileNames.Length; i++)
            {
				var fileName = fileNames[i];
                try
                {
					// A file counts as already attached when its lowercased path is among the
					// values of attachmentPaths.
					var attExists = this.attachmentPaths.ContainsValue(fileName.ToLower());
					var skipExisting = false;
					if (attExists && !yesForAll)
					{
						// Files still follow this one, so the dialog offers Ignore, Ignore all
						// (carried as the Retry id) and Cancel. The last file gets only Ignore and
						// Cancel.
						var td = new TaskDialog
						{
							WindowTitle = Resources.UI.Forms.ErrorAddingAttachmentTitle,
							Content = string.Format(Resources.UI.Forms.FileHasAlreadyBeenAddedToAttachments, System.IO.Path.GetFileName(fileName)),
							MainIcon = MessageBoxIcon.Warning,
							Buttons = fileNames.Length > 0 && i < fileNames.Length - 1 ?
							[
								new((int) TaskDialogResult.Yes, Common.UI.Resources.TaskDialog.Ignore),
								new((int) TaskDialogResult.Retry, Common.UI.Resources.TaskDialog.IgnoreAll),
								new((int) TaskDialogResult.Cancel, Common.UI.Resources.TaskDialog.Cancel)
							] : [new((int) TaskDialogResult.Yes, Common.UI.Resources.TaskDialog.Ignore),
								new((int) TaskDialogResult.Cancel, Common.UI.Resources.TaskDialog.Cancel)],
							DefaultButton = (int) TaskDialogResult.Cancel
						};
						var res = td.Show(this);
						// Cancel refreshes the attachment bookkeeping and abandons the remaining
						// files.
						if (res == TaskDialogResult.Cancel)
						{
							this.refreshAttachments();
							return;
						}

						// Ignore (Yes) adds this duplicate anyway. Ignore all (Retry) does the
						// same for this and every later duplicate.
						if (res == TaskDialogResult.Yes)
						{
							skipExisting = true;
						}else if (res == TaskDialogResult.Retry)
						{
							yesForAll = true;
						}
					}

                    // Reached for new files and for duplicates the user chose to ignore.
                    if (!attExists || yesForAll || skipExisting)
                    {
	                    // The cloud path is tried only while online and only when the setting is
	                    // not DoNotSaveToCloudStorage.
	                    var pasteAction = Program.Settings.CloudStorageAttachmentPasteActionOption;
	                    
	                    // Not supported in offline mode
                        if (Program.AccountManager.IsOnline && pasteAction != CloudStorageAttachmentPasteAction.DoNotSaveToCloudStorage)
                        {
                            ICloudStorageProvider cloudStorageProvider;
                            try
                            {
                                // A failed provider lookup is reported and treated as no provider,
                                // so the file is attached locally instead.
                                cloudStorageProvider = Program.CloudStorageManager.GetCloudStorageProviderForFilePath(fileName);
                            }
                            catch (Exception e)
                            {
								Program.ErrorReporterFactory.Create().ReportException(e);
								cloudStorageProvider = null;
                            }

                            if (cloudStorageProvider != null)
							{
							    // Without the Ask setting, a file with a provider goes to cloud
							    // storage without a prompt.
							    DialogResult action = DialogResult.Yes;
							    if (pasteAction == CloudStorageAttachmentPasteAction.Ask)
							    {
								    var res = this.AskAddCloudAttachments(fileName, fileNames.Length > 1, cloudStorageAsk);
								    action = res.Result;
								    cloudStorageAsk = res.PersistentResult;
							    }

								// Yes builds the attachment into the scratch list and maps it to
								// its provider when exactly one was created. It then clears the
								// list and skips the local add. No falls through and attaches the
								// file locally.
								if (action == DialogResult.Yes)
								{
									// A dialog may have been open while the form closed. If the
									// form is disposed, nothing more is added.
									if (IsDisposed)
									{
										return;
									}

									// The last argument is true while more files follow this one
									// in the batch.
									CreateAttachmentInternal(tempAttachments, fileName, cloudStorageQueue, fileNames.Length > 0 && i < fileNames.Length - 1);
									if (tempAttachments.Count == 1)
									{
										cloudAttachmentProviders[tempAttachments[0]] = cloudStorageProvider;
									}
									tempAttachments.Clear();
									continue;
								}
                            }
                        }

    					CreateAttachmentInternal(attachments, fileName, cloudStorageQueue, fileNames.Length > 0 && i < fileNames.Length - 1);
                    }
                }
                catch (AbortedException)
                {
                    return;
                }
            }

            if (IsDisposed)
            {
                return;
            }

            try
            {
				// The flag keeps the change handler from refreshing during the two bulk adds. The
				// finally block clears it and runs a single refresh, even if an add throws.
				this.doNotRefreshAttachments = true;
                this.controlAttachments.AddAttachments(attachments);
                this.controlAttachments.AddAttachmentsAndUploadToCloud(cloudAttachmentProviders);
            }
            finally
            {
                this.doNotRefreshAttachments = false;
                controlHeaderAttachments_AttachmentsChanged(this, new EventArgs());
            }
            
		}
        /// <summary>
        /// Lets the user pick several existing files. Cancelling, or an InvalidOperationException
        /// (reported in a message box), leaves the array empty.
        /// </summary>
        private void browseAttachment()
		{
			string[] fileNames = new string[0];
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.RestoreDirectory = true;

				openFileDialog.CheckFileExists = true;
				openFileDialog.CheckPathExists = true;

				openFileDialog.Multiselect = true;

				try
				{
					if (openFileDialog.ShowDialog() == DialogResult.OK)
					{
						fileNames = openFileDialog.FileNames;
					}
				}
				catch(InvalidOperationException iopEx)
				{
					MessageBox.Show(this, string.Format(Resources.UI.Forms.OpeningFilesFailed, iopEx.Message), Resources.UI.Forms.OpeningFilesFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

            // Called even when the array is empty. The loop then does nothing, but the final
            // change handler still refreshes the attachments.
            AddAttachmentsSafe(fileNames);
        }
		/// <summary>
		/// Brings attachmentPaths and temporaryStreams in line with controlAttachments.Attachments.
		/// It collects load failures, shows them, and removes the failed attachments from the
		/// control.
		/// </summary>
		private void refreshAttachments()
		{
			var removedFiles = new List<Attachment>();
			var failedFiles = new Dictionary<Attachment, string>();
			// isRemoved ends up true when the tracked attachment is still found in the control.
			// Its content stream is cached in temporaryStreams once, and a stream that fails to
			// open is recorded in failedFiles.
			foreach(Attachment removedAttachment in this.attachmentPaths.Keys)
			{
				bool isRemoved = false;
				foreach (Attachment attachment in controlAttachments.Attachments)
				{
					if (attachment.Equals(removedAttachment))
					{
						isRemoved = true;
						if (!this.temporaryStreams.ContainsKey(removedAttachment))
						{
							try
							{
								this.temporaryStreams.Add(removedAttachment, removedAttachment.ContentStream);
								// The break is reached only after a successful cache. A failed
								// ContentStream keeps the search going.
								break; // Out of foreach
							}
							catch (System.Exception ex)
							{
								failedFiles[attachment] = ex.Message;
							}
						}
					}
				}

				if (!isRemoved)
				{
					removedFiles.Add(removedAttachment);
				}
			}

            // Removals are collected first and applied here, because a dictionary cannot be
            // changed while its keys are being enumerated. The cached stream of a removed
            // attachment is closed.
            foreach (var removedAttachment in removedFiles)
            {
                this.attachmentPaths.Remove(removedAttachment);
				if (this.temporaryStreams.ContainsKey(removedAttachment))
				{
					this.temporaryStreams[removedAttachment].Close();
				}
			}
			
			// For MIME-part attachments, the first ContentStream is opened only to read a file
			// path when it is a FileStream, and the using block disposes it. A second
			// ContentStream is fetched separately for temporaryStreams.
			foreach (MimePartAttachment downloadedPartAttachment in this.controlAttachments.Attachments.OfType<MimePartAttachment>())
			{
                try
                {
                    using (Stream stream = downloadedPartAttachment.ContentStream)
                    {
						if (!attachmentPaths.ContainsKey(downloadedPartAttachment))
						{
							if (stream is FileStream)
							{
								attachmentPaths[downloadedPartAttachment] = ((FileStream) stream).Name;
							}
						}
						
						if (!temporaryStreams.ContainsKey(downloadedPartAttachment))
						{
							temporaryStreams[downloadedPartAttachment] = downloadedPartAttachment.ContentStream;
						}
                    }
                }
                catch (System.Exception ex)
                {
                    // Keeps the first error recorded for an attachment by the loop above.
                    if(!failedFiles.ContainsKey(downloadedPartAttachment))
                    {
						failedFiles[downloadedPartAttachment] = ex.Message;
					} 
                }
            }

            if(failedFiles.Any())
            {
                // One message box is shown per failure, and the loop stops if the form gets
                // disposed in between. The failed attachments are then taken out of the control.
                foreach(var failedAtt in failedFiles)
				{
					if (IsDisposed)
					{
						break;
					}
					MessageBox.Show(this, failedAtt.Value, Resources.UI_base.ErrorTitle);
				}
                controlAttachments.RemoveAttachments(failedFiles.Keys);
			}

			// The attachments area is shown only while it holds at least one item.
			controlAttachments.Visible = controlAttachments.ItemsCount > 0;
		}
        private void controlHeaderAttachments_AttachmentsChanged(object sender, EventArgs e)
        {
            // Ignored while AddAttachmentsSafe is adding a batch. That method calls this handler
            // itself once it is done.
            if (doNotRefreshAttachments)
            {
                return;
            }

            refreshAttachments();
            updateLastChangeTime();
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		private void fileToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			browseAttachment();
		}

		private void undoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.Undo();
		}
		
		private void redoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.Redo();
		}

		private void menuItem_Main_Edit_Cut_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.Cut();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.Copy();
		}

		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.Paste();
		}

		private void findToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.ShowFindReplaceDialog(false);
		}

		private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.ShowFindReplaceDialog(true);
		}
		
		private void dateAndTimeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			controlMessageEditor.WebBrowser.InsertDateTime();
		}

		private void imageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.InsertImage();
		}

		private void menuItem_Main_Insert_QuickText_Click(object sender, EventArgs e)
		{
			// The search callback keeps quick texts whose name contains the typed text, ignoring
			// case, capped at SearchLimits.CommandMenu results. The title is the menu text with
			// its mnemonic removed.
			using (var formQuickSelect = new formQuickSelect(t => Program.Snippets.QuickTexts
				.Where(qa => qa.Name.Contains(t, StringComparison.CurrentCultureIgnoreCase))
				.Take((int)SearchLimits.CommandMenu)
				.Select(qa => new Suggestion(qa.Name, data: qa))
				.ToArray(), Resources.UI.Forms.formSendMail.StripMenuItem_Insert_QuickText.RemoveMnemonic() ?? string.Empty, MultiResImageResources.Quicktext))
			{
				if (formQuickSelect.ShowDialog(this) == DialogResult.OK)
				{
					// Only a chosen Snippet is inserted. Any other selected value is ignored.
					if (formQuickSelect.SelectedValue is Snippet snippet)
					{
						this.AddQuickText(snippet);
					}
				}
			}
		}

		private void menuItem_Main_Insert_ImageAsLink_Click(object sender, EventArgs e)
		{
			controlMessageEditor.WebBrowser.InsertImageAsLink();
		}

		private void linkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.InsertLink();
		}

		private void textToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.ShowInsertTextDialog();
		}

		private void htmlToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.ShowInsertHtmlDialog();
		}

		private void tableToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.InsertOrEditTable();
		}

		private void symbolToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.InsertSymbol();
		}

		private void SMimeKeyToolStripMenu_Click(object sender, EventArgs e)
		{
			// Uses the first certificate found for the selected sender address. With no
			// certificate, or a null key body, nothing is attached.
			var certificate = MailClient.Program.SecurityManager.FindCertificatesByEmail(SelectedAddress)
				.FirstOrDefault();

			if (certificate != null)
			{
				var body = Abstractions.UI.Security.CommonOperations.InsertPublicKey(certificate,
					SelectedAddress.Address, Program.SecurityManager);

				if (body == null)
				{
					return;
				}

				var attBody = Attachment.Create(body);
				
				// The key is recorded in keyAttachments as well as being shown in the attachments
				// control.
				keyAttachments.Add(attBody);
				controlAttachments.AddAttachment(attBody);
			}
		}

		private void PgpKeyToolStripMenu_Click(object sender, EventArgs e)
		{
			// Same as the S/MIME handler, but the certificate lookup asks for a PGP certificate.
			var certificate = MailClient.Program.SecurityManager.FindCertificatesByEmail(SelectedAddress, type: CertificateFindType.PGP)
				.FirstOrDefault();

			if (certificate != null)
			{
				var body = Abstractions.UI.Security.CommonOperations.InsertPublicKey(certificate, SelectedAddress.Address, Program.SecurityManager);

				if (body == null)
				{
					return;
				}

				var attBody = Attachment.Create(body);
				
				keyAttachments.Add(attBody);
				controlAttachments.AddAttachment(attBody);
			}
		}

		private void lineToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Plain-text messages get a div holding the plain-text rule marker instead of an HTML
			// rule. XmlWriter escapes the marker text, and Fragment conformance lets it write a
			// lone element without a document.
			if (MessageFormat == MessageFormatType.Text)
			{
				// Insert HR into text selection
				var hrBody = new StringBuilder(16);
				using (var xwriter = XmlWriter.Create(hrBody, new XmlWriterSettings
				       {
					       CheckCharacters = false,
					       ConformanceLevel = ConformanceLevel.Fragment
				       }))
				{
					xwriter.WriteElementString("div", HtmlConversion.HtmlConversion.HR_PLAIN_TEXT);
				}

				controlMessageEditor.WebBrowser.SetSelectedHtml(hrBody.ToString());
			}
			else
			{
				controlMessageEditor.WebBrowser.InsertLine();
			}
		}
		
		private void variableToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using var form = new FormInsertVariable();
			if (form.ShowDialog(this) == DialogResult.OK && form.SelectedVariable != null)
			{
				controlMessageEditor.WebBrowser.SetSelectedText(form.SelectedVariable.ToString());
			}
		}

		private void menuItem_Main_Message_Send_Click(object sender, EventArgs e)
		{

			this.Send();
		}

		private void menuItem_Main_Message_SendMassMail_Click(object sender, EventArgs e)
		{
			// A restricted licence leaves the mode unchanged. Otherwise each click toggles
			// mass-mail sending and relabels the send button.
			if (MailClient.Program.LicensingManager.IsFeatureRestricted(this, Licensing.Restrictions.FeatureRestriction.RestrictedFeature.MassMail))
			{
				return;
			}

			this.sendAsMassMail = !this.sendAsMassMail;
			this.UpdateSendButtonText();
		}

		private void menuItem_Main_File_SaveAs_Click(object sender, EventArgs e)
		{
			this.saveAsDraft(true, () => { });
		}

		private void menuItem_Main_File_Save_Click(object sender, EventArgs e)
		{
			// Saves only when something changed after the last save, or when no draft exists yet.
			// isReopenedDraft is set either way.
			if (this.lastChangeTime > this.lastSaveTime || this.draftMail == null)
			{
				this.SaveAsDraft(() => { });
			}

            this.isReopenedDraft = true;
		}

		private void menuItem_Main_Edit_Delete_Click(object sender, EventArgs e)
		{
			this.Delete();
		}

		private void controlLinkLabelAddCcBcc_LinkClicked(object sender, ControlLinkClickedEventArgs e)
		{
			// Once Cc and Bcc are shown, the link that revealed them is hidden and the caret moves
			// to Cc.
			this.ShowCcBcc();
			((ControlLinkLabel) textTo.ContainedControl).Visible = false;
			textCC.Focus();
		}

		private void menuItem_Main_Edit_EditHtml_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.EditHtml();
		}

		private void menuItem_Main_Tools_Format_HTML_Click(object sender, EventArgs e)
		{
			SetMessageFormat(MessageFormatType.Rich, null);
		}

		private void menuItem_Main_Tools_Format_PlainText_Click(object sender, EventArgs e)
		{
			SetMessageFormat(MessageFormatType.Text, null);
		}

		private void menuItem_Main_Tools_PgpFormat_Autoselect_Click(object sender, EventArgs e)
		{
			this.PgpFormat = PgpFormatType.Auto;
		}

		private void menuItem_Main_Tools_PgpFormat_PgpMime_Click(object sender, EventArgs e)
		{
			this.PgpFormat = PgpFormatType.PgpMime;
		}

		private void menuItem_Main_Tools_PgpFormat_PgpInline_Click(object sender, EventArgs e)
		{
			this.PgpFormat = PgpFormatType.PgpInline;
		}

		private void pasteAsTextToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.controlMessageEditor.WebBrowser.PastePlain();
		}

		private void pasteAsQuoteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.controlMessageEditor.PasteAsQuote();
		}

		private void menuItem_Main_Tools_UseAutomaticSpellCheck_Click(object sender, EventArgs e)
		{
			// Toggles live spell checking, then stores the editor's resulting state as the email
			// spell-check setting.
			if (this.controlMessageEditor.SpellCheckerActive)
			{
				this.deactivateAutomaticSpellCheck();
			}
			else
			{
				this.activateAutomaticSpellCheck();
			}

			SpellCheckerSettings.EmailSettings.UseSpellChecker = controlMessageEditor.SpellCheckerActive;
		}

		private void menuItem_Main_Help_Content_Click(object sender, EventArgs e)
		{
			Documentation.OpenWebHelp();
		}

		private void stripButton_Send_Click(object sender, EventArgs e)
		{
			// The toolbar send checks encryption certificates before sending. The menu send above
			// calls Send directly.
			this.CheckEncryptionCertificates();
			this.Send();
		}

		private void stripButton_Send_DropDownOpening(object sender, CancelEventArgs e)
		{
			// Brings the drop-down check marks in line with the mass-mail flag and the
			// delayed-send choice before the menu shows.
			this.menuItem_Send_SendAsMassMail.Checked = this.sendAsMassMail;
			this.menuItem_Send_DelayedSend.Checked = sendLaterSelectedOption != SendLaterOption.None;
		}

		private void stripButton_Flag_Click(object sender, EventArgs e)
		{
			updateLastChangeTime();
			stripButton_Flag.Checked = !stripButton_Flag.Checked;
		}

		private void toolStripButton_Accounts_AccountChanging(object sender, EventArgs e)
		{
			// Runs before the account switches, so the old account's automatic Bcc addresses are
			// removed before the new account's are added in AccountChanged.
			var cfg = this.SelectedAccount.MailConfiguration;
			if (cfg != null && cfg.AutoBcc.Length > 0)
			{
				textBCC.RemoveMailAddresses(cfg.AutoBcc);
				ShowCcBcc();
			}
		}

		private void toolStripButton_Accounts_AccountChanged(object sender, System.EventArgs e)
		{
			refreshSignature();
			UpdateCryptoUI();
			// Adds the new account's automatic Bcc addresses and makes the Cc/Bcc fields visible.
			var cfg = this.SelectedAccount.MailConfiguration;
			if (cfg != null && cfg.AutoBcc.Length > 0)
			{
				this.textBCC.AddMailAddresses(cfg.AutoBcc);
				ShowCcBcc();
			}
			Folder account = this.SelectedAccount?.GetSpecialFolder(SpecialFolderType.Inbox);

			stripButton_Category.SetSource(new[] { categoriesContainer }, ItemType.Message, account?.Account);

			// Classification is disabled for Google accounts and for accounts that contain an
			// Exchange account.
			this.stripButton_Classification.Enabled = !(stripButton_Accounts.SelectedAccount?.IsGoogle() ?? false) && !IsEwsAccount(stripButton_Accounts.SelectedAccount);

			if (sendResponseType == SendResponseType.ReplyUsingSpecificAccount)
			{
				// When replying through a specific account, a reply-to equal to the original
				// mail's Reply-To is cleared.
				if (SelectedReplyToAddress?.EqualAddress(originalMail?.Envelope.ReplyTo) ?? false)
				{
					SelectedReplyToAddress = null;
				}
			}
		}

		private static bool IsEwsAccount(MailAccount? mailAccount)
		{
			if(mailAccount is null)
			{
				return false;
			}

            // Any Exchange sub-account makes the mail account count as EWS. A null account gives
            // false.
            if (mailAccount.Accounts.Any(a => a is ExchangeAccount))
            {
                return true;
            }

			return false;
		}

		private void stripButton_Attachment_Click(object sender, EventArgs e)
		{
			browseAttachment();
		}

		private void stripButton_Priority_Click(object sender, System.EventArgs e)
		{
			// The button switches between Normal and High. From Low or High it goes to Normal, and
			// from Normal it goes to High.
			if (menuItem_Important_Normal.Checked)
			{
				SetImportance(MailImportance.High);
			}
			else
			{
				SetImportance(MailImportance.Normal);
			}
		}

		private void menuItem_Priority_Click(object sender, System.EventArgs e)
		{
			if (sender is ToolStripMenuItemEx clicked)
			{
				// The importance level comes from the clicked item's Tag. Items without a
				// MailImportance tag do nothing.
				if (clicked.Tag is MailImportance selected)
				{
					this.SetImportance(selected);
				}
			}
		}

		public void SetImportance(MailImportance priority)
		{
			// All three menu checks are cleared first, so only the chosen level ends up checked. A
			// value outside the three cases leaves them all unchecked and the colours as they
			// were.
			this.menuItem_Important_Normal.Checked = this.menuItem_Important_High.Checked = this.menuItem_Important_Low.Checked = false;
			switch (priority)
			{
				case MailImportance.Low:
					this.menuItem_Important_Low.Checked = true;
					this.stripButton_Important.HoverForeColor = this.stripButton_Important.PressedForeColor = this.stripButton_Important.ForeColor = Color.Green;
					break;
				case MailImportance.Normal:
					// Normal copies the flag button's colours to the importance button. Low uses
					// green and High uses red.
					this.stripButton_Important.HoverForeColor = this.stripButton_Flag.HoverForeColor;
					this.stripButton_Important.PressedForeColor = this.stripButton_Flag.PressedForeColor;
					this.stripButton_Important.ForeColor = this.stripButton_Flag.ForeColor;
					this.menuItem_Important_Normal.Checked = true;
					break;
				case MailImportance.High:
					this.menuItem_Important_High.Checked = true;
					this.stripButton_Important.HoverForeColor = this.stripButton_Important.PressedForeColor = this.stripButton_Important.ForeColor = Color.Red;
					break;
			}
			// Repaints the button with its new colours and marks the message as changed.
			stripButton_Important.Invalidate();
			updateLastChangeTime();
		}

		private void controlMessageEditor_ToolBarCustomizeNeeded(object sender, EventArgs e)
		{
			EditToolbar(this);
		}

		private void controlMessageEditor_ToolBarChanged(object sender, EventArgs e)
		{
			// Both toolbar item sets are saved together after the editor toolbar changes.
			this.toolStripItemsLoader_MailItems.Save();
			this.toolStripItemsLoader_EditorItems.Save();
		}
		
		private void stripButton_ReceiptRead_Click(object sender, System.EventArgs e)
		{
			// Keeps the message menu's receipt checks in step with the toolbar buttons.
			menuItem_Main_Message_ReadReceipt.Checked = stripButton_ReceiptRead.Checked;
		}

		private void stripButton_ReceiptDelivery_Click(object sender, System.EventArgs e)
		{
			menuItem_Main_Message_DeliveryReceipt.Checked = stripButton_ReceiptDelivery.Checked;
		}

		private void menuItem_Send_SendNow_Click(object sender, System.EventArgs e)
		{
			// Clears any delayed-send time and choice, and relabels the button, before sending
			// immediately.
			this.sendLaterExactTime = DateTime.MinValue;
			sendLaterSelectedOption = SendLaterOption.None;
            UpdateSendButtonText();
			this.Send();
		}
	}
}
