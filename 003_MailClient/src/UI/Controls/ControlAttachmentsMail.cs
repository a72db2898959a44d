/*
 * Shows mail attachments in a list control. Each Attachment is wrapped in an AttachmentInfo with a
 * one-line title and a small file icon, then passed to the base list. Removal finds entries in
 * itemsWithBounds by their attachment, drops them, redraws, and raises the removed and changed
 * notifications. Open, save, preview, drag and clipboard actions pass either the whole list or the
 * selection to shared operations. When a removed attachment has a temporary file recorded in
 * TempAttachmentTable, that file is deleted and its entry dropped.
 */
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Protocols.CloudStorage;
using MailClient.Resources.UI;
using MailClient.Schedule;
using MailClient.Streams;
using MailClient.UI.DataObjects;
using MailClient.UI.Mail;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MailClient.UI.Controls;

/// <summary>
/// Carries the attachments affected by an event; the given sequence is stored as is.
/// </summary>
public class AttachmentEventArgs<T> : EventArgs
{
	public IEnumerable<T> Attachments { get; private set; }

	public AttachmentEventArgs(IEnumerable<T> attachments)
	{
		Attachments = attachments;
	}
}
public class ControlAttachmentsMail : ControlAttachments<Attachment>
{
	/// <summary>
	/// Icon cache limited to small icons; Dispose releases it after the base control.
	/// </summary>
	private IconListManager iconsManager = new IconListManager(new IconReader.IconSize[] { IconReader.IconSize.Small });

	/// <summary>
	/// Optional hook applied to each attachment before the list opens it; when null, attachments
	/// are opened unchanged.
	/// </summary>
	public Action<Attachment> PrepareAttachment { get; set; }

	public void AddAttachment(Attachment attachment)
	{
		AddAttachments(new List<Attachment>() { attachment });
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		iconsManager.Dispose();
	}

	protected override string GetAttachmentTitle(Attachment attachment)
	{
		// An attachment without a display name gets the shared placeholder title.
		string title = attachment.DisplayName ?? Controls_base.UnnamedAttachment;
		long size = attachment.Size;

		// Cloud attachments show a provider name in place of a size, and a size of -1 is treated
		// as unknown and gets no suffix. For example, "report.pdf" of 2048 bytes becomes
		// "report.pdf (" plus SizeToString(2048) plus ")". Line breaks are stripped so the title
		// stays on one line.
		if (attachment is CloudAttachment local)
		{
			var provider = Program.CloudStorageManager.GetCloudStorageProviderForConfigurationUid(local.SharedLink.ConfigurationUid);
			return (title + $" ({provider?.ProviderName ?? "Cloud"})").Replace("\r\n", "");
		}
		else if (attachment is ReceivedCloudAttachment receivedAttachment)
		{
			return (title + $" ({receivedAttachment.SharedLink.Provider ?? "Cloud"})").Replace("\r\n", "");
		}
		else if (size != -1)
		{
			return (title + $" ({BaseTextHelpers.SizeToString(size)})").Replace("\r\n", "");
		}
		else
		{
			return title.Replace("\r\n", "");
		}
	}

	public void AddAttachments(IEnumerable<Attachment> attachments)
	{
		List<AttachmentInfo> attachmentInfos = new List<AttachmentInfo>();

		foreach (Attachment attachment in attachments)
		{
			// A null FileName is replaced by an empty string so the icon lookup always gets a
			// string.
			attachmentInfos.Add(new AttachmentInfo(attachment, GetAttachmentTitle(attachment), iconsManager.GetFileIcon(attachment.FileName ?? string.Empty, System.Drawing.Size.Empty, MailClient.UI.Mail.CommonOperations.GetAttachmentType(attachment))));
		}

		// An empty input adds nothing and notifies no one.
		if (attachmentInfos.Count > 0)
		{
			AddAttachmentInfo(attachmentInfos);
		}
	}

	public bool RemoveAttachments(IEnumerable<Attachment> attachments)
	{
		// Entries match when their attachment is in the given sequence; attachments that are not
		// in the list are ignored.
		var itemsToRemove = itemsWithBounds
			.Where(i => attachments.Contains(i.Item.Attachment))
			.ToList();

		// Nothing matched, so no layout pass and no events.
		if (itemsToRemove.Count == 0)
			return false;

		foreach (var item in itemsToRemove)
		{
			itemsWithBounds.Remove(item);
		}

		// The layout is recomputed before repainting so the remaining items close the gap.
		this.PerformLayout();
		this.Invalidate();

		ItemsRemoved(itemsToRemove.Select(a => a.Item).ToList());
		OnItemsChanged(EventArgs.Empty);
		return true;
	}

    public void AddAttachmentsAndUploadToCloud(Dictionary<Attachment, ICloudStorageProvider> attachments)
    {
        // Every key is added first so that First below can find its ItemWithBounds; First throws
        // if an attachment is not in the list.
        AddAttachments(attachments.Keys);
        foreach (var att in attachments)
        {
            var item = itemsWithBounds.First(i => i.Item.Attachment == att.Key);
            // Each attachment is uploaded on its own, to the provider paired with it.
            UploadAttachments(att.Value, new List<ItemWithBounds>() { item });
        }
    }

    public void UploadAttachmentsToCloud(ICloudStorageProvider provider)
    {
        // Skips entries with no attachment, attachments that cannot go to the cloud, and
        // attachments that already have an UpdateTask.
        var itemsToUpload = itemsWithBounds
            .Where(a => a.Item.Attachment != null && (a.Item.Attachment.CanBeUploadedToCloud && a.Item.Attachment.UpdateTask == null))
            .ToList();
        UploadAttachments(provider, itemsToUpload);
    }

    protected override void OpenOrSave(Attachment attachment)
	{
		CommonOperations.OpenOrSaveAttachment(getMessageBoxOwner(), attachment, prepareAttachment: PrepareAttachment);
	}

	protected override void StartDrag()
	{
		MailAttachmentDataObject dataObject = MailAttachmentDataObject.Create(SelectedAttachments);
		DoDragDrop(dataObject, System.Windows.Forms.DragDropEffects.All);
	}

	protected override void CopyToClipboard()
	{
		MailAttachmentDataObject dataObject = MailAttachmentDataObject.Create(SelectedAttachments);
		// Clipboard.SetDataObject throws ExternalException when the clipboard cannot be opened;
		// the copy is then simply dropped.
		try
		{
			System.Windows.Forms.Clipboard.SetDataObject(dataObject);
		}
		catch (ExternalException)
		{ }
	}

	protected override void OpenAttachments(bool all)
	{
		try
		{
			if (all)
			{
                // Opening every attachment needs a Yes; on No, nothing happens.
                var result = MessageBox.Show(getMessageBoxOwner(), Controls_base.AreYouSureYouWantToOpenAllAttachemnts, Controls_base.OpenAllAttachments, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
				if (result == System.Windows.Forms.DialogResult.Yes)
				{
					// Copied so that the preparation hook and the open calls work on a fixed list.
					List<Attachment> attachments = new List<Attachment>(Attachments);
                    PrepareAttachments(attachments);

                    CommonOperations.OpenAttachments(ParentForm, attachments, null);
				}
			}
			else
			{
				List<Attachment> attachments = new List<Attachment>(SelectedAttachments);
                PrepareAttachments(attachments);
                // A single selection goes through OpenAttachment, and several through
                // OpenAttachments.
                if (attachments.Count == 1)
				{
					CommonOperations.OpenAttachment(ParentForm, attachments[0], null);
				}
				else
				{
					CommonOperations.OpenAttachments(ParentForm, attachments, null);
				}
			}
		}
		catch (System.IO.IOException ex)
		{
			// An IOException from either branch is reported under the open-all caption.
			var messageEv = string.Format(Controls_base.ErrorOccurredWhenOpeningAttachment, ex.Message);

		    MessageBox.Show(getMessageBoxOwner(), messageEv, Controls_base.OpenAllAttachments, System.Windows.Forms.MessageBoxButtons.OK);
		}

	}

	protected override void SaveAttachments(bool all)
	{
		List<Attachment> attachments = new List<Attachment>(all ? Attachments : SelectedAttachments);
		if (attachments.Count == 1)
		{
			CommonOperations.SaveAttachment(getMessageBoxOwner(), attachments[0], null);
		}
		else
		{
			CommonOperations.SaveAttachments(getMessageBoxOwner(), attachments);
		}
	}

	protected override bool PreviewAttachments(bool all)
	{
		return CommonOperations.PreviewAttachments(getMessageBoxOwner(), new List<Attachment>(all ? Attachments : SelectedAttachments));
	}

	protected override void OnAttachmentsRemoved(AttachmentEventArgs<Attachment> e)
	{
		base.OnAttachmentsRemoved(e);

		// Only attachments with a temporary file entry are touched. A failure on one is swallowed,
		// so the rest are still cleaned up.
		foreach (Attachment attachment in e.Attachments.Where(TempAttachmentTable.Contains))
		{
			try
			{
				TempAttachmentData tempAttachmentData = TempAttachmentTable.Get(attachment);

				if (System.IO.File.Exists(tempAttachmentData.TempFileName))
					System.IO.File.Delete(tempAttachmentData.TempFileName);

				TempAttachmentTable.Remove(attachment);
			}
			catch (Exception)
			{

			}
		}
	}

	/// <summary>
	/// Creates new attachment with its filename and its stream
	/// </summary>
	/// <param name="fileName">Filename of attached file</param>
	/// <returns>Tuple: Attachment and stream of its file</returns>
	public (Attachment, SharedFileInputStream) CreateAttachmentFromFileName(string fileName)
	{
		// The stream is returned next to the attachment, so the caller owns it and must close it.
		var stream = new MailClient.Streams.SharedFileInputStream(fileName);
		return (CreateAttachmentFromStream(stream, fileName), stream);
	}

	/// <summary>
	/// Creates new attachment with its Stream content
	/// </summary>
	/// <param name="attachmentStream">Stream with content</param>
	/// <param name="fileName">Filename</param>
	/// <returns>Attachment</returns>
	public Attachment CreateAttachmentFromStream(System.IO.Stream attachmentStream, string fileName)
	{
		try
		{
			string mimeType = Utils.Utils.MimeTypeFromFilename(fileName);
			return UI.Categories.BaseCommonOperations.CreateAttachmentFromStream(attachmentStream, fileName, mimeType);
		}
		catch (Exception)
		{
			//Close the stream before rethrowing the exception
			attachmentStream.Close();
			throw;
		}
	}

	private void PrepareAttachments(List<Attachment> attachments)
	{
		// No hook set means the attachments are opened unchanged.
		if (PrepareAttachment == null)
			return;

		foreach (Attachment attachment in attachments)
		{
			PrepareAttachment(attachment);
		}
	}
}
