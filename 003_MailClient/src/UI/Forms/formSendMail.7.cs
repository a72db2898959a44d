/*
 * Takes certificates and attachments from several sources and shows them in the compose window.
 * When the background certificate loader finishes, the completion handler fills in any missing
 * signing or encryption thumbprints in the preset for the sender's address. It saves the preset,
 * builds the Sign drop-down and signals pendingCertificateUpdate. The attachment methods take
 * attachments from a source mail, a template, a clone of an existing attachment, or file and
 * folder paths, and all of them pass the result to controlAttachments. Streams and original paths
 * are recorded in temporaryStreams and attachmentPaths, keyed by the new attachment.
 */
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.TaskDialog;
using MailClient.Logging;
using MailClient.Mail;
using static MailClient.Mail.MailComposer;
using MailClient.Security;
using MailClient.Storage.Application.Template;
using MailClient.Streams;
using MailClient.UI;
using MailClient.UI.Attachments;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.Utils;
using System.ComponentModel;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using CommonOperations = MailClient.UI.Mail.CommonOperations;

namespace MailClient.UI.Forms;

public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
{
	/// <summary>
	/// Handles a finished certificate load. The early returns for a disposed form, shutdown,
	/// cancellation or a stale address leave pendingCertificateUpdate unsignalled. The error,
	/// no-certificate and normal paths signal it.
	/// </summary>
	private void certificateLoader_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
	{
		if (IsDisposed || Marshalling.ShuttingDown)
		{
			return;
		}
		// A load failure hides the crypto controls instead of leaving them in a half-populated
		// state.
		if (e.Error != null)
		{
			Log.WriteLine("Failed loading certificates when composing a new message: " + e.Error);
			UpdateCryptoVisibility(visible: false);
			pendingCertificateUpdate.Set();
			return;
		}
		if (e.Cancelled)
		{
			RunPendingCertificateSelection();
			return;
		}
		CertificateLoaderPayload certificateLoaderPayload = (CertificateLoaderPayload)e.Result;
		// Discards a stale result. For example, if the load ran for a@x and the user has since
		// picked b@y, the payload's SelectedAddress differs, so a new selection is started for
		// b@y.
		if (PendingCertificateSelectionAddress != null && PendingCertificateSelectionAddress != certificateLoaderPayload.SelectedAddress)
		{
			RunPendingCertificateSelection();
			return;
		}
		PendingCertificateSelectionAddress = null;
		List<Certificate> signingCertificates = certificateLoaderPayload.SigningCertificates;
		List<Certificate> encryptionCertificates = certificateLoaderPayload.EncryptionCertificates;
		menuItem_Main_Insert_SMime_Key.Visible = encryptionCertificates.Any((Certificate c) => !c.IsPgpCertificate);
		menuItem_Main_Insert_PGP_Key.Visible = encryptionCertificates.Any((Certificate c) => c.IsPgpCertificate);
		menuItem_Main_Message_PgpFormat.Visible = encryptionCertificates.Any((Certificate c) => c.IsPgpCertificate);
		// Cleared before the no-certificate return so that return leaves an empty Sign menu rather
		// than items from the previous address.
		stripButton_Sign.DropDownItems.Clear();
		bool hasCertificates = signingCertificates.Any() || encryptionCertificates.Any();
		UpdateCryptoVisibility(hasCertificates);
		if (!hasCertificates)
		{
			pendingCertificateUpdate.Set();
			return;
		}
		if (Marshalling.ShuttingDown)
		{
			return;
		}
		SigningEncryptionPreset signingEncryptionPreset = SelectedAccount.GetSigningEncryptionPreset(SelectedAddress.Address, Program.Settings);
		bool presetChanged = false;
		Certificate? signingCertificate;
		// A stored signing thumbprint that is not in the list leaves signingCertificate null and
		// the preset unchanged. Unlike the encryption cases below, there is no fallback to another
		// certificate.
		if (!string.IsNullOrEmpty(signingEncryptionPreset.SigningCertificateThumbprint))
		{
			signingCertificate = signingCertificates.FirstOrDefault((Certificate c) => c.Thumbprint == signingEncryptionPreset.SigningCertificateThumbprint);
		}
		else if (signingCertificates.Any())
		{
			// With no stored thumbprint, the first signing certificate becomes the default and is
			// written into the preset.
			signingCertificate = signingCertificates.FirstOrDefault();
			signingEncryptionPreset = signingEncryptionPreset.WithSigningCertificateThumbprint(signingCertificate.Thumbprint);
			presetChanged = true;
		}
		else
		{
			signingCertificate = null;
		}
		Certificate? smimeCertificate = null;
		if (!string.IsNullOrEmpty(signingEncryptionPreset.SmimeEncryptionCertificateThumbprint))
		{
			smimeCertificate = encryptionCertificates.FirstOrDefault((Certificate c) => c.Thumbprint == signingEncryptionPreset.SmimeEncryptionCertificateThumbprint);
		}
		// Covers both a missing thumbprint and a stored thumbprint that no longer matches. The
		// first non-PGP certificate replaces it.
		if (smimeCertificate == null && encryptionCertificates.Any((Certificate c) => !c.IsPgpCertificate))
		{
			smimeCertificate = encryptionCertificates.FirstOrDefault((Certificate c) => !c.IsPgpCertificate);
			signingEncryptionPreset = signingEncryptionPreset.WithSmimeEncryptionCertificateThumbprint(smimeCertificate.Thumbprint);
			presetChanged = true;
		}
		Certificate? pgpCertificate = null;
		if (!string.IsNullOrEmpty(signingEncryptionPreset.PgpEncryptionCertificateThumbprint))
		{
			pgpCertificate = encryptionCertificates.FirstOrDefault((Certificate c) => c.Thumbprint == signingEncryptionPreset.PgpEncryptionCertificateThumbprint);
		}
		if (pgpCertificate == null && encryptionCertificates.Any((Certificate c) => c.IsPgpCertificate))
		{
			pgpCertificate = encryptionCertificates.FirstOrDefault((Certificate c) => c.IsPgpCertificate);
			signingEncryptionPreset = signingEncryptionPreset.WithPgpEncryptionCertificateThumbprint(pgpCertificate.Thumbprint);
			presetChanged = true;
		}
		// The preset is saved only when a default was filled in above, so an unchanged preset is
		// not rewritten.
		if (presetChanged)
		{
			SelectedAccount.SetSigningEncryptionPreset(SelectedAddress.Address, signingEncryptionPreset);
		}
		Certificate? previousCertificate = null;
		stripButton_Sign.DropDownItems.Clear();
		// The menu is built only when there is a choice to offer. One certificate whose thumbprint
		// equals the preset's gets no menu, and because of the default set above, that is the
		// usual single-certificate case.
		if (signingCertificates.Count >= 2 || (signingCertificates.Count == 1 && signingCertificates[0].Thumbprint != signingEncryptionPreset.SigningCertificateThumbprint))
		{
			foreach (Certificate item in signingCertificates)
			{
				ToolStripMenuItem toolStripMenuItem = createCertificateMenuItem(item);
				if (item == signingCertificate)
				{
					toolStripMenuItem.Checked = true;
				}
				toolStripMenuItem.Click += signingCertificateMenuItem_Click;
				// Adds a separator each time the list switches between PGP and S/MIME
				// certificates. This relies on the list order, so interleaved kinds produce
				// several separators.
				if (previousCertificate != null && previousCertificate.IsPgpCertificate != item.IsPgpCertificate)
				{
					stripButton_Sign.DropDownItems.Add(new ToolStripSeparator());
				}
				stripButton_Sign.DropDownItems.Add(toolStripMenuItem);
				previousCertificate = item;
			}
		}
		// Forces the button to re-measure and repaint after its drop-down items were replaced.
		stripButton_Sign.PerformLayout();
		stripButton_Sign.Invalidate();
		pendingCertificateUpdate.Set();
	}

	/// <summary>
	/// Reads the certificate from the Tag set by createCertificateMenuItem, moves the check mark to
	/// the clicked item and saves its thumbprint into the address's preset.
	/// </summary>
	private void signingCertificateMenuItem_Click(object? sender, EventArgs e)
	{
		ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
		Certificate cert = (Certificate)toolStripMenuItem.Tag.EnsureNotNull();
		selectItem(toolStripMenuItem, stripButton_Sign.DropDownItems.OfType<ToolStripMenuItem>());
		SigningEncryptionPreset preset = SelectedAccount.GetSigningEncryptionPreset(SelectedAddress.Address, Program.Settings);
		preset = preset.WithSigningCertificateThumbprint(cert.Thumbprint);
		SelectedAccount.SetSigningEncryptionPreset(SelectedAddress.Address, preset);
	}

	private ToolStripMenuItem createCertificateMenuItem(Certificate certificate)
	{
		// Joins the addresses with ", ", for example "a@x, b@y". Aggregate without a seed needs at
		// least one address.
		string emails = certificate.Emails.Aggregate((string a, string b) => a + ", " + b);
		string text;
		// PGP items show the thumbprint and S/MIME items show the issuer subject. Both also show
		// the NotAfter date in short format and the addresses.
		if (certificate.IsPgpCertificate)
		{
			text = string.Format(Resources.UI.Forms.PGPCertificateItem, certificate.Thumbprint, certificate.NotAfter.ToSafeString("d"), emails);
		}
		else
		{
			text = string.Format(Resources.UI.Forms.SMIMECertificateItem, certificate.IssuerSubjectName, certificate.NotAfter.ToSafeString("d"), emails);
		}
		ToolStripMenuItemEx toolStripMenuItemEx = new ToolStripMenuItemEx(text);
		toolStripMenuItemEx.Tag = certificate;
		toolStripMenuItemEx.ToolTipText = certificate.Subject;
		return toolStripMenuItemEx;
	}

	/// <summary>
	/// Makes the check mark exclusive. Passing null unchecks every item.
	/// </summary>
	private void selectItem(ToolStripMenuItem? selectedItem, IEnumerable<ToolStripMenuItem> collection)
	{
		foreach (ToolStripMenuItem item in collection)
		{
			item.Checked = item == selectedItem;
		}
	}

	/// <summary>
	/// Copies attachments from sourceMail in three stages. Cloud links come from its headers,
	/// regular attachments come from LoadAttachmentsAsync, and linked resources the editor body
	/// does not show are added when the editor finishes loading.
	/// </summary>
	private async Task AddAttachmentsAsync(IMail sourceMail)
	{
		await Task.Run(delegate
		{
			// Each Document-Reference header value that parses into a shared link becomes a
			// received cloud attachment. Values that parse to null are skipped.
			string[] values = sourceMail.Headers.GetValues("Document-Reference");
			List<Attachment> receivedCloudAttachments = new List<Attachment>();
			foreach (string headerValue in values)
			{
				MailClient.Attachments.CloudAttachment.SentSharedLink sentSharedLink = MailClient.Attachments.CloudAttachment.SentSharedLink.FromMailHeaderValue(headerValue);
				if (sentSharedLink != null)
				{
					receivedCloudAttachments.Add(new ReceivedCloudAttachment(sentSharedLink));
				}
			}
			if (receivedCloudAttachments.Any())
			{
				// Header parsing runs on a worker thread, so adding to the attachment control is
				// marshalled to the UI thread.
				this.SafeInvoke(delegate
				{
					AddAttachments(receivedCloudAttachments);
				});
				cloudAttachmentsForceRewrite = true;
			}
		});
		MailView mailView = new MailView(sourceMail, null);
		// The await covers only the load and the posting of the UI delegate, not the execution of
		// that delegate.
		await sourceMail.LoadAttachmentsAsync(mailView).ContinueWith((Task<IReadOnlyList<Attachment>> t) => this.SafeBeginInvoke(delegate
		{
			try
			{
				IReadOnlyList<Attachment> result = t.Result;
				if (result.Count > 0)
				{
					AddAttachments(result);
					// Both timestamps are reset to DateTime.MinValue whenever loaded attachments
					// were added.
					lastSaveTime = (lastChangeTime = DateTime.MinValue);
				}
			}
			catch (IOException ex)
			{
				global::MailClient.Common.UI.MessageBox.Show(this, string.Format(Resources.UI.Forms.AttachingMessagesError, sourceMail.Envelope.Subject.Trim(), ex.Message), Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}));
		Dictionary<string, Attachment>? linkedResources = null;
		try
		{
			// Linked resources are keyed by Content-ID. Parts without one get a random GUID so
			// they still get a unique key. Duplicate Content-IDs make ToDictionary throw, which
			// yields an empty map. An IOException leaves the map null, which both handlers below
			// check.
			linkedResources = mailView.LinkedResources.ToDictionary((Attachment r) => ((MimePartAttachment)r).MimePart.ContentId ?? Guid.NewGuid().ToString(), new LinkResComparer());
		}
		catch (ArgumentException)
		{
			linkedResources = new Dictionary<string, Attachment>(new LinkResComparer());
		}
		catch (IOException)
		{
		}
		controlMessageEditor.WebBrowser.BeforeResourceLoad += delegate(object? sender, ResourceLoadEventArgs args)
		{
			string text = InternetProtocol.MsgProtocol.CreateAbsoluteUrl(((LoadEventArgs)args).Frame.Url ?? ((LoadEventArgs)args).Request.FirstPartyForCookies, ((LoadEventArgs)args).Request.Url);
			if (text != null && text.StartsWith("msg://", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(text, UriKind.Absolute, out var result) && linkedResources != null)
			{
				((LoadEventArgs)args).Request.Url = text;
				if (result.Segments.Last().StartsWith("cid:", StringComparison.InvariantCultureIgnoreCase))
				{
					string key = result.Segments.Last().Substring(4);
					if (linkedResources.TryGetValue(key, out var value) && BaseUtils.IsEmbeddedContent(value))
					{
						linkedResources.Remove(key);
					}
				}
			}
		};
		controlMessageEditor.WebBrowser.LoadEnd += delegate(object? sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
		{
			if (e.Frame.Url.StartsWith("msg://") && e.Frame.IsMain && linkedResources != null)
			{
				AddAttachments(linkedResources.Values.ToList());
			}
		};
	}

	/// <summary>
	/// Adds a template's user attachments as regular attachments. Its content attachments are
	/// registered with the msg protocol for inline display and collected into
	/// additionalEmbeddedParts by Content-ID.
	/// </summary>
	private void AddAttachmentsFromTemplate(Template template)
	{
		List<Attachment> list = new List<Attachment>();
		foreach (MailClient.Attachments.IAttachment userAttachment in template.UserAttachments)
		{
			list.Add(controlAttachments.CreateAttachmentFromStream(userAttachment.ContentStream, userAttachment.Filename));
		}
		if (list.Any())
		{
			controlAttachments.AddAttachments(list);
		}
		// Any inline content registered for an earlier template is disposed before new content is
		// loaded.
		loadedInlineContent?.Dispose();
		List<MailClient.Attachments.IAttachment> contentAttachments = template.ContentAttachments.ToList();
		if (contentAttachments.Count <= 0)
		{
			return;
		}
		loadedInlineContent = InternetProtocol.MsgProtocol.AddContent(contentAttachments);
		// Replaces any previous map. Parts without a Content-ID are left out, and a repeated
		// Content-ID keeps the last part.
		additionalEmbeddedParts = new Dictionary<string, IMimePart>();
		foreach (MailClient.Attachments.IAttachment item in contentAttachments)
		{
			Attachment attachment = BaseCommonOperations.CreateInlineAttachmentFromStream(item.ContentStream, item.Filename, item.ContentType, item.ContentId);
			MimePartAttachment? mimePartAttachment = attachment as MimePartAttachment;
			if (mimePartAttachment == null)
			{
				continue;
			}
			IMimePart mimePart = mimePartAttachment.MimePart;
			if (mimePart == null)
			{
				continue;
			}
			string contentId = mimePart.ContentId;
			if (contentId != null)
			{
				additionalEmbeddedParts[contentId] = mimePart;
			}
		}
	}

	/// <summary>
	/// Builds an independent copy of an attachment. A MIME part is rebuilt with an "attachment"
	/// disposition, a cloud link is cloned, and any other attachment is saved to a temporary file
	/// and read back.
	/// </summary>
	private Attachment? CreateAttachmentClone(Attachment attachment)
	{
		Attachment returnAttachment = null;
		try
		{
			Program.LongOperationService.InitOperation(Resources.UI.Mail.OpeningAttachment, delegate()
			{
				if (attachment is MimePartAttachment mimePartAttachment)
				{
					Stream contentStream = attachment.ContentStream;
					MimePart mimePart = new MimePart(contentStream);
					mimePart.MediaType = mimePartAttachment.MimePart.ContentType.MediaType;
					mimePart.Name = mimePartAttachment.MimePart.ContentType.Name;
					mimePart.ContentDisposition = new ContentDisposition("attachment");
					if (mimePartAttachment.MimePart.ContentDisposition?.FileName != null)
					{
						mimePart.ContentDisposition.FileName = mimePartAttachment.MimePart.ContentDisposition.FileName;
					}
					// message/rfc822 parts keep their encoding. RFC 2046 allows only identity
					// encodings for that type, so only other types are switched to base64.
					if (mimePart.MediaType != "message/rfc822")
					{
						mimePart.ContentTransferEncoding = ContentTransferEncoding.Base64;
					}
					// Text parts keep the source charset, or an empty string if the source had
					// none.
					if (mimePart.ContentType.Type.Equals("text", StringComparison.OrdinalIgnoreCase))
					{
						mimePart.CharSet = mimePartAttachment.MimePart.ContentType.CharSet ?? string.Empty;
					}
					attachment = MailClient.Mail.Attachment.Create(mimePart, null);
					temporaryStreams.Add(attachment, contentStream);
					returnAttachment = attachment;
				}
				else if (attachment is ReceivedCloudAttachment receivedCloudAttachment)
				{
					returnAttachment = new ReceivedCloudAttachment(receivedCloudAttachment.SharedLink.Clone());
				}
				else
				{
					string temporarySubfolder = TemporaryFilesManager.CreateTemporarySubfolder();
					string temporaryFileName = Path.Combine(temporarySubfolder, attachment.FileName.CreateValidFilename());
					// Saving runs on the UI thread because SaveAttachment takes the form as its
					// owner window.
					this.SafeInvoke(delegate
					{
						CommonOperations.SaveAttachment(this, attachment, temporaryFileName);
					});
					var (clonedAttachment, clonedStream) = controlAttachments.CreateAttachmentFromFileName(temporaryFileName);
					returnAttachment = clonedAttachment;
					temporaryStreams[clonedAttachment] = clonedStream;
				}
			});
		}
		catch (TargetInvocationException ex) when (ex.InnerException is MailClient.Storage.Application.Mail.NotDownloadedException || ex.InnerException is ObjectDisposedException || ex.InnerException is IOException)
		{
			Exception innerException = ex.InnerException;
			innerException.Data[(object)"TargetInvocationStackTrace"] = ex.StackTrace;
			throw innerException;
		}
		return returnAttachment;
	}

	/// <summary>
	/// Uses a fresh context, so the directory choice and "ignore all" last only for this call. An
	/// AbortedException from Cancel discards the whole batch, including items already created.
	/// </summary>
	private void AddAttachments(IEnumerable<string> fileNames)
	{
		List<Attachment> list = new List<Attachment>();
		try
		{
			CreateAttachmentsContext context = new CreateAttachmentsContext();
			CreateAttachmentsInternal(list, fileNames, context);
		}
		catch (AbortedException)
		{
			return;
		}
		controlAttachments.AddAttachments(list);
	}

	private void AddAttachment(string fileName)
	{
		List<Attachment> list = new List<Attachment>();
		try
		{
			CreateAttachmentsContext context = new CreateAttachmentsContext();
			CreateAttachmentInternal(list, fileName, context);
		}
		catch (AbortedException)
		{
			return;
		}
		controlAttachments.AddAttachments(list);
	}

	private void CreateAttachmentsInternal(List<Attachment> attachments, IEnumerable<string> fileNames, CreateAttachmentsContext context)
	{
		// fromMany decides whether the directory dialog offers its "use for all" checkbox.
		bool fromMany = fileNames.Count() > 1;
		foreach (string fileName in fileNames)
		{
			CreateAttachmentInternal(attachments, fileName, context, fromMany);
		}
	}

	private void CreateAttachmentInternal(List<Attachment> attachments, string path, CreateAttachmentsContext context, bool fromMany = false)
	{
		try
		{
			// GetAttributes also throws for a missing path. That exception reaches the error
			// dialog in the handler below.
			if ((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory)
			{
				// A context value of 0 means ask. A remembered 1 (zip) or 2 (files) skips the
				// dialog for later folders.
				int directoryOption = context.dirOpt;
				if (directoryOption == 0)
				{
					TaskDialog taskDialog = new TaskDialog();
					taskDialog.WindowTitle = Resources.UI.Forms.AttachingADirectory;
					taskDialog.Content = string.Format(Resources.UI.Forms.TryingToAttachDirectory, path);
					taskDialog.MainIcon = MessageBoxIcon.Question;
					taskDialog.Buttons = new TaskDialogButton[3]
					{
						(1, Resources.UI.Forms.AsZip),
						(2, Resources.UI.Forms.AsFiles),
						(3, global::MailClient.Common.UI.Resources.TaskDialog.Cancel)
					};
					taskDialog.DefaultButton = 1;
					taskDialog.VerificationFlagChecked = false;
					// The checkbox is shown only when more than one item is involved. Attaching a
					// single folder with nothing collected yet shows no checkbox.
					taskDialog.VerificationText = ((!fromMany && attachments.Count <= 0) ? null : Resources.UI.Forms.UseForAllAttachedDirectories);
					directoryOption = taskDialog.Show(this);
					if (taskDialog.VerificationFlagChecked)
					{
						context.dirOpt = directoryOption;
					}
				}
				switch (directoryOption)
				{
					case 1:
						Program.LongOperationService.InitOperation(string.Format(Resources.UI.Forms.AddFolderAsZipOperation, path), delegate()
						{
							// Zips the folder to a GUID-named file in the temp directory. The zip
							// file and its stream are tracked for cleanup, and the attachment is
							// named after the folder, for example "Photos.zip".
							string text = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".zip");
							ZipFile.CreateFromDirectory(path, text);
							temporaryFiles.Add(text);
							SharedFileInputStream sharedFileInputStream = new SharedFileInputStream(text);
							Attachment item = controlAttachments.CreateAttachmentFromStream(sharedFileInputStream, Path.GetFileName(path) + ".zip");
							temporaryStreams[item] = sharedFileInputStream;
							attachments.Add(item);
							attachmentPaths.Add(item, path.ToLower());
						});
						break;
					case 2:
						// Directory.GetFiles returns only top-level files, so subfolders are not
						// included. The shared context carries the directory choice and error
						// handling into this pass.
						CreateAttachmentsInternal(attachments, Directory.GetFiles(path), context);
						break;
					default:
						// Any other dialog result aborts. The handler below rethrows this unless
						// it derives from SystemException.
						throw new AbortedException("Operation aborted");
				}
			}
			else
			{
				var (attachment, fileStream) = controlAttachments.CreateAttachmentFromFileName(path);
				temporaryStreams[attachment] = fileStream;
				attachments.Add(attachment);
				attachmentPaths.Add(attachment, path.ToLower());
			}
		}
		catch (Exception ex)
		{
			// Handles system exceptions either directly or wrapped in a TargetInvocationException,
			// as the long operation may throw. Anything else is rethrown unchanged.
			SystemException systemException = ex as SystemException;
			if (!(ex is SystemException))
			{
				systemException = (ex as TargetInvocationException)?.InnerException as SystemException;
			}
			if (systemException == null)
			{
				throw;
			}
			// After "Ignore All", later failures in the same batch are skipped silently, and those
			// paths are left out of the result.
			if (!context.ignoreErros)
			{
				TaskDialog errorDialog = new TaskDialog();
				errorDialog.WindowTitle = Resources.UI.Forms.ErrorAddingAttachmentTitle;
				errorDialog.Content = string.Format(Resources.UI.Forms.ErrorAddingAttachmentText, path, systemException.Message);
				errorDialog.MainIcon = MessageBoxIcon.Hand;
				errorDialog.Buttons = new TaskDialogButton[3]
				{
					(1, global::MailClient.Common.UI.Resources.TaskDialog.Ignore),
					(2, global::MailClient.Common.UI.Resources.TaskDialog.IgnoreAll),
					(3, global::MailClient.Common.UI.Resources.TaskDialog.Cancel)
				};
				// Cancel is the default button, so pressing Enter stops the batch rather than
				// skipping the file.
				errorDialog.DefaultButton = 3;
				int errorResult = errorDialog.Show(this);
				if (errorResult == 3)
				{
					throw new AbortedException("Operation aborted", ex);
				}
				if (errorResult == 2)
				{
					context.ignoreErros = true;
				}
			}
		}
	}

	/// <summary>
	/// Wraps the part in an attachment and hands it to the attachment control, which the two public
	/// overloads below also use directly.
	/// </summary>
	private void AddAttachment(IMimePart part)
	{
		AddAttachment(MailClient.Mail.Attachment.Create(part, null));
	}

	public void AddAttachment(Attachment attachment)
	{
		controlAttachments.AddAttachment(attachment);
	}

	public void AddAttachments(IEnumerable<Attachment> attachments)
	{
		controlAttachments.AddAttachments(attachments);
	}
}
