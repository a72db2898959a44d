/*
 * Shows either a stored mail item or a mail or file attachment in a balloon detail view, with
 * toolbar buttons to open, save, zoom and quick-look whatever is shown. SetValue passes a mail
 * item straight to the embedded message control. An attachment is first copied to a temporary file
 * on a background worker; on completion, that file is parsed as an email or Outlook message,
 * shown, and deleted. The attachmentLoading and reloadAttachment flags let only one copy run: a
 * value set during a copy queues a rerun instead. Closing the form is held back until the embedded
 * browser reports that it has been created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Preview;
using MailClient.Mail;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.Utils;
using Xilium.CefGlue.WindowsForms;
using ImageList = MailClient.Common.UI.ImageList;
using MailItem = MailClient.Storage.Application.Mail.MailItem;

namespace MailClient.UI.Controls.DetailControls
{
	public partial class ControlBalloonMailDetail : ControlBalloonDetail
	{
		#region Private Fields

		/// <summary>
		/// Set by WebBrowser_BrowserCreated; until then FormClosing cancels every close request.
		/// </summary>
		private bool browserCreated;
		/// <summary>
		/// Records a close request that was cancelled before the browser existed, so the form can
		/// be closed once creation happens.
		/// </summary>
		private bool closePending;
		/// <summary>
		/// SetValue assigns this and the next two fields from the same value by cast; whichever one
		/// is non-null decides the branch the toolbar handlers take.
		/// </summary>
		private MailItem mailItem;
		private Attachment attachment;
		private MailClient.Attachments.IAttachment fileAttachment;
		/// <summary>
		/// Temporary path built from a fresh GUID for each attachment value, written by DoWork and
		/// deleted after parsing.
		/// </summary>
		private string savedAttachmentFilename = string.Empty;
		/// <summary>
		/// Created on the first attachment and reused for later ones, so its handlers are attached
		/// only once.
		/// </summary>
		private BackgroundWorker backgroundWorker;
		/// <summary>
		/// True from the start of a copy until completion handling ends without a queued rerun.
		/// </summary>
		private bool attachmentLoading;
		/// <summary>
		/// Set when SetValue receives a new attachment while a copy is still running; the
		/// completion handler then restarts the worker, which reads the current fields and temp
		/// path.
		/// </summary>
		private bool reloadAttachment;

		#endregion Private Fields

		#region Constructors

		public ControlBalloonMailDetail()
		{
			InitializeComponent();
			toolStripLookButtonOpen.ImageList = MultiResImageResources.Open;
			toolStripLookButtonSave.ImageList = MultiResImageResources.Save;

			//Zoom In
			toolStripLookButtonZoomIn.ImageList.AddImage(() => Resources_MultiResImages.Zoom_In_16, ImageList.ImageListSize.Small16px);
			toolStripLookButtonZoomIn.ImageList.AddImage(() => Resources_MultiResImages.Zoom_In_20, ImageList.ImageListSize.Medium20px);
			toolStripLookButtonZoomIn.ImageList.AddImage(() => Resources_MultiResImages.Zoom_In_24, ImageList.ImageListSize.Normal24px);
			toolStripLookButtonZoomIn.ImageList.AddImage(() => Resources_MultiResImages.Zoom_In_32, ImageList.ImageListSize.Large32px);
			toolStripLookButtonZoomIn.ImageList.AddImage(() => Resources_MultiResImages.Zoom_In_48, ImageList.ImageListSize.VeryLarge48px);
			toolStripLookButtonZoomIn.ImageList.AddImage(() => Resources_MultiResImages.Zoom_In_64, ImageList.ImageListSize.Medium2x);
			toolStripLookButtonZoomIn.ImageList.AddImage(() => Resources_MultiResImages.Zoom_In_128, ImageList.ImageListSize.Normal2x);

			//Zoom Out
			toolStripLookButtonZoomOut.ImageList.AddImage(() => Resources_MultiResImages.Zoom_Out_16, ImageList.ImageListSize.Small16px);
			toolStripLookButtonZoomOut.ImageList.AddImage(() => Resources_MultiResImages.Zoom_Out_20, ImageList.ImageListSize.Medium20px);
			toolStripLookButtonZoomOut.ImageList.AddImage(() => Resources_MultiResImages.Zoom_Out_24, ImageList.ImageListSize.Normal24px);
			toolStripLookButtonZoomOut.ImageList.AddImage(() => Resources_MultiResImages.Zoom_Out_32, ImageList.ImageListSize.Large32px);
			toolStripLookButtonZoomOut.ImageList.AddImage(() => Resources_MultiResImages.Zoom_Out_48, ImageList.ImageListSize.VeryLarge48px);
			toolStripLookButtonZoomOut.ImageList.AddImage(() => Resources_MultiResImages.Zoom_Out_64, ImageList.ImageListSize.Medium2x);
			toolStripLookButtonZoomOut.ImageList.AddImage(() => Resources_MultiResImages.Zoom_Out_128, ImageList.ImageListSize.Normal2x);

			toolStripButtonQuickLook.ImageList = MultiResImageResources.QuickLook;
			// Quick Look is offered only where the preview panel is supported.
			toolStripButtonQuickLook.Visible = PreviewPanel.IsSupported;
			controlMessageDetail.UseConversations = false;

			controlMessageDetail.WebBrowser.BrowserCreated += WebBrowser_BrowserCreated;
			// Zoom changes are written back to settings, and OnLoad restores them.
			controlMessageDetail.ZoomChanged += controlMessageDetail_ZoomChanged;
		}
		#endregion Constructors

		#region Private Methods

		private void WebBrowser_BrowserCreated(object sender, EventArgs e)
		{
			browserCreated = true;
			if (closePending)
			{
				FindForm()?.Close();
			}
		}

		/// <summary>
		/// Called when the associated form is being closed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void FormClosing(object sender, FormClosingEventArgs e)
		{
			// The cancelled close is replayed from WebBrowser_BrowserCreated once closePending is
			// set.
			if (!browserCreated)
			{
				e.Cancel = true;
				closePending = true;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			controlMessageDetail.Zoom = Program.Settings.EmailPreviewZoomFactor;
			// Zoom is restored here, after base loading, so the stored factor is applied to the
			// embedded control.
			controlMessageDetail.DialogOwner = FindDialogsOwner();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (backgroundWorker != null))
			{
				// CopyStream receives the worker, so cancelling stops a copy that is in progress.
				backgroundWorker.CancelAsync();
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public override void FormHiding()
		{
			backgroundWorker?.CancelAsync();
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Null, or any value of another type, yields false.
		/// </summary>
		public override bool IsValueSupported(object value)
		{
			var mailItem = value as MailItem;
			var attachment = value as Attachment;
			var fileAttachment = value as MailClient.Attachments.IAttachment;
			if ((mailItem == null) && (attachment == null) && (fileAttachment == null))
			{
				return false;
			}
			return true;
		}

		public override void SetValue(object value)
		{
			mailItem = value as MailItem;
			attachment = value as Attachment;
			fileAttachment = value as MailClient.Attachments.IAttachment;
			if (mailItem != null)
			{
				controlMessageDetail.Refresh(mailItem);
			}
			else if ((attachment != null) || (fileAttachment != null))
			{
				// The extension comes from the source name, for example "report.eml" gives
				// "<guid>.eml"; with no name, Path.GetExtension(null) returns null and the name is
				// the GUID alone.
				savedAttachmentFilename = TemporaryFilesManager.GetTemporaryFileName(Guid.NewGuid().ToString() + Path.GetExtension(attachment?.FileName ?? fileAttachment?.Filename));
				if (backgroundWorker == null)
				{
					backgroundWorker = new BackgroundWorker();
					backgroundWorker.WorkerSupportsCancellation = true;
					backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
					backgroundWorker.DoWork += backgroundWorker_DoWork;
				}
				// BackgroundWorker throws if RunWorkerAsync is called while it is busy, so a
				// second request only sets the flag.
				if (!attachmentLoading)
				{
					attachmentLoading = true;
					reloadAttachment = false;
					backgroundWorker.RunWorkerAsync();
				}
				else
				{
					reloadAttachment = true;
				}
			}
			base.SetValue(value);
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// proposedSize is ignored; a fixed 500 by 400 base is scaled to the control.
			return MailClient.Common.UI.ScaleUtils.Scale(this, new Size(500, 400));
		}

		#endregion Public Methods

		#region Event Handlers

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Missing content falls back to Stream.Null, producing an empty file; a false result
			// from CopyStream marks the run as cancelled, which RunWorkerCompleted sees as
			// e.Cancelled.
			using (var memStream = File.Open(savedAttachmentFilename, FileMode.Create, FileAccess.ReadWrite))
			using (var stream = attachment?.ContentStream ?? fileAttachment?.ContentStream ??Stream.Null)
				e.Cancel = !MailClient.Utils.Utils.CopyStream(stream, memStream, (BackgroundWorker)sender);
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The worker can finish after the control has been disposed.
			if (IsDisposed)
				return;

			// After a failed copy, either loading ends or the queued rerun starts.
			if (e.Error != null)
			{
				if (!reloadAttachment)
				{
					Invalidate();
					attachmentLoading = false;
				}
				else
				{
					reloadAttachment = false;
					(sender as BackgroundWorker)?.RunWorkerAsync();
				}
				return;
			}

			// The try block, including its finally cleanup, runs only for a copy that was neither
			// cancelled nor asked to cancel.
			if (!e.Cancelled && !(backgroundWorker?.CancellationPending ?? false))
			try
			{
				IMail mail = null;
				UIUtils.FileItemType type = UIUtils.FileItemType.Unknown;
				if (attachment != null)
					type = CommonOperations.GetAttachmentType(this.attachment);
				else if (fileAttachment != null)
					type = UIUtils.GetItemType(fileAttachment.Filename);

				// Only email and Outlook message types are parsed; any other type leaves mail null
				// and the view unchanged.
				if (type == UIUtils.FileItemType.Email || type == UIUtils.FileItemType.OutlookMessage)
				using (FileStream file = File.Open(savedAttachmentFilename, FileMode.Open, FileAccess.Read))
				{
					if (type == UIUtils.FileItemType.Email)
						mail = new MailParser(file);
					else
						mail = new Import.Msg.MsgParser(file);
				}

				if (mail != null)
				{
					controlMessageDetail.Refresh(mail);
				}
				return;
			}
			catch (ArgumentException)
			{
				return;
			}
			catch (IOException)
			{
				return;
			}
			catch (FormatException exception)
			{
				// Only a FormatException thrown by MailAddress.Create is swallowed; any other
				// format error is rethrown.
				if ((typeof(MailAddress) != exception.TargetSite?.DeclaringType) || ("Create" != exception.TargetSite.Name))
					throw;
				return;
			}
			finally
			{
				try
				{
					// The temporary file is removed whether or not parsing succeeded, and errors
					// from the delete are ignored.
					File.Delete(savedAttachmentFilename);
				}
				catch (Exception)
				{
					//ignore errors
				}
				// This follows the error path above: a queued reload restarts the worker for the
				// newer value; otherwise loading ends and the control repaints.
				if (!reloadAttachment)
				{
					Invalidate();
					attachmentLoading = false;
				}
				else
				{
					reloadAttachment = false;
					backgroundWorker?.RunWorkerAsync();
				}
			}
			backgroundWorker?.RunWorkerAsync();
		}

		private void toolStripLookButtonOpen_ButtonClicked(object sender, EventArgs e)
		{
			if (mailItem != null)
			{
				CommonOperations.Open(this.FindDialogsOwner(), null, Storage.ViewModifiers.Default, null, mailItem);
			}
			else if (attachment != null)
			{
				// The sender address is passed only when AdditionalInfo holds a MailAddress;
				// otherwise it is null.
				var senderAddress = (AdditionalInfo as MailAddress)?.Address;
				CommonOperations.OpenAttachment(this.FindDialogsOwner(), attachment, senderAddress);
			}
			else if (fileAttachment != null)
			{
				Attachments.CommonOperations.OpenAttachment(this.FindDialogsOwner(), fileAttachment.ParentItem, fileAttachment);
			}
		}

		private void toolStripLookButtonSave_ButtonClicked(object sender, EventArgs e)
		{
			if (mailItem != null)
			{
				CommonOperations.SaveAs(this.FindDialogsOwner(), mailItem);
			}
			else if (attachment != null)
			{
				CommonOperations.SaveAttachment(this.FindDialogsOwner(), attachment, null);
			}
			else if (fileAttachment != null)
			{
				Attachments.CommonOperations.SaveAttachment(this.FindDialogsOwner(), fileAttachment.ParentItem, fileAttachment);
			}
		}

		private void toolStripLookButtonZoomIn_ButtonClicked(object sender, EventArgs e)
		{
			controlMessageDetail.WebBrowser.ZoomIn();
		}

		private void toolStripLookButtonZoomOut_ButtonClicked(object sender, EventArgs e)
		{
			controlMessageDetail.WebBrowser.ZoomOut();
		}

		private void toolStripButtonQuickLook_Click(object sender, EventArgs e)
		{
			// A mail item is wrapped as a MIME part attachment so that the attachment previewer
			// can show it.
			if (mailItem != null)
				CommonOperations.PreviewAttachments(FindDialogsOwner(), new List<Attachment> { new MimePartAttachment(mailItem) });
			if (attachment != null)
				CommonOperations.PreviewAttachments(FindDialogsOwner(), new List<Attachment> { attachment });
			else if (fileAttachment != null)
				Attachments.CommonOperations.PreviewAttachments(FindDialogsOwner(), new List<MailClient.Attachments.IAttachment> { fileAttachment });
		}

		private void controlMessageDetail_ZoomChanged(object sender, EventArgs e)
		{
			// Persists the zoom that the user picked, so the next balloon opens at the same
			// factor.
			Program.Settings.EmailPreviewZoomFactor = controlMessageDetail.Zoom;
		}

		#endregion Event Handlers
	}
}
