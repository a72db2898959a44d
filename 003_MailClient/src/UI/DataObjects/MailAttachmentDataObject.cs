/*
 * Packages mail attachments as a drag-and-drop or clipboard data object and imports them again
 * when pasted onto a folder. Every attachment except cloud ones becomes a file descriptor carrying
 * its name, a change time and a stream factory; attachments found in TempAttachmentTable read from
 * their temporary file, and the streams opened for them are disposed by the end action. The object
 * also stores the attachment list under "MailAttachmentItems" and a text list of file names.
 * PasteFromDataObject reads that list back, saves the attachments suited to the target folder to
 * temporary files and runs the matching importer in a progress dialog.
 */
using System.Text;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Streams;
using IndexedAttachmentItem = MailClient.Storage.Application.IndexedAttachment.IndexedAttachmentItem;

namespace MailClient.UI.DataObjects;

public class MailAttachmentDataObject : BaseDataObject
{
    /// <summary>
    /// Descriptors built at construction; the end action scans them for temp descriptors whose
    /// streams need disposing.
    /// </summary>
    private readonly IFileDescriptor[] descriptors;

    internal static List<IFileDescriptor> GetFileDescriptors(IEnumerable<Attachment> items, IMail parentItem)
    {
        // The mail is passed as the mail item, so every descriptor takes its change time from that
        // mail's origination date.
        return GetFileDescriptors(items, null, parentItem);
    }

    internal static List<IFileDescriptor> GetFileDescriptors(IEnumerable<(Attachment, IMail)> items)
    {
        var list = new List<IFileDescriptor>();
        foreach ((Attachment item, IMail parentItem) in items)
        {
            // Each attachment is processed alone so its change time comes from its own mail.
            list.AddRange(GetFileDescriptors([item], null, parentItem));
        }

        return list;
    }

    internal static List<IFileDescriptor> GetFileDescriptors(IEnumerable<Attachment> items, IndexedAttachmentItem? parentItem, IMail? mailItem)
    {
        var list = new List<IFileDescriptor>();
        foreach (Attachment item in items)
        {
            // ReceivedCloudAttachments cannot really be dragged for obvious reasons, it's a cloud file
            if (item is not ReceivedCloudAttachment)
            {
				Attachment itemCopy = item;
                // A missing file name becomes an empty string.
                var fileName = itemCopy.FileName ?? string.Empty;
                // Attachments with a temporary file read from that file instead of their own
                // content stream.
                if (TempAttachmentTable.TryGetValue(item, out var data))
                {
                    var tempFd = new TempFileDescriptor
                    {
                        Name = fileName,
                        ChangeTimeUtc = TryGetChangeTimeUtc(itemCopy, parentItem, mailItem, data.TempFileName),
                    };
                    // Assigned after the initializer because the factory needs the descriptor
                    // itself; each call opens a new shared stream and records it in OpenedStreams
                    // for later disposal.
                    tempFd.GetStream = () =>
                    {
                        var shared = new SharedFileInputStream(data.TempFileName);
                        tempFd.OpenedStreams.Add(shared);
                        return shared;
                    };
                    list.Add(tempFd);
                }
                else
                {
                    // Here the factory returns the attachment's content stream directly, and the
                    // end action does not track or dispose it.
                    var fd = new FileDescriptor
                    {
                        Name = fileName,
                        ChangeTimeUtc = TryGetChangeTimeUtc(itemCopy, parentItem, mailItem),
                        GetStream = () => itemCopy.ContentStream!
                    };
                    list.Add(fd);
                }
            }
        }

        return list;
    }

    private static DateTime? TryGetChangeTimeUtc(Attachment attachment, IndexedAttachmentItem? parentItem, IMail? mailItem, string? tempFileName = null)
    {
        // Preference order: the mail's origination date, then a non-default parent item date, then
        // the temp file's last write time, else null. With no mail, a default parent date and an
        // existing temp file, the file's write time is used.
        if (mailItem != null)
        {
            return mailItem.Envelope.OriginationDate.ToUniversalTime();
        }
        if (parentItem != null && parentItem.ParentItemDate != default)
        {
            return parentItem.ParentItemDate.ToUniversalTime();
        }
        if (!string.IsNullOrEmpty(tempFileName) && File.Exists(tempFileName))
        {
            return File.GetLastWriteTimeUtc(tempFileName);
        }

        return null;
    }

    /// <summary>
    /// One line per attachment file name, in input order; a null name gives an empty line.
    /// </summary>
    internal static string GetTextRepresentation(IEnumerable<Attachment> items)
    {
        var stringBuilder = new StringBuilder();
        foreach (Attachment item in items)
        {
            stringBuilder.AppendLine(item.FileName);
        }

        return stringBuilder.ToString();
    }

	private MailAttachmentDataObject(IEnumerable<Attachment> items, IMail? parentItem = null, Action<BaseDataObject>? startAction = null, Action<BaseDataObject>? endAction = null)
		: base(startAction, endAction)
	{
		// Descriptor data is set only when at least one descriptor exists, so not when every
		// attachment is a cloud attachment.
		descriptors = [.. GetFileDescriptors(items, parentItem)];

		if (descriptors.Length > 0)
		{
			SetData(descriptors);
		}

		// this is what we want and use in paste operation
		SetData("MailAttachmentItems", new List<Attachment>(items));

		// add text representation
		SetText(GetTextRepresentation(items).ToString());
	}

	private MailAttachmentDataObject(IEnumerable<(Attachment, IMail)> items, Action<BaseDataObject>? startAction = null, Action<BaseDataObject>? endAction = null)
		: base(startAction, endAction)
	{
		// The input is materialized once so descriptors, the attachment list and the text all see
		// the same items.
		List<(Attachment, IMail)> list = [.. items];

		descriptors = [.. GetFileDescriptors(list)];
		// Unlike the other constructor, descriptors are set even when the list is empty.
		SetData(descriptors);
		var attachmentsList = list
			.Select(i => i.Item1)
			.ToList();

		// Same as above - store the list for paste from data
		SetData("MailAttachmentItems", attachmentsList);

		// add text representation
		SetText(GetTextRepresentation(attachmentsList).ToString());
	}

	/// <summary>
	/// Every Create overload ends in a constructor with no start action and the end action from
	/// CreateEndAction.
	/// </summary>
	public static MailAttachmentDataObject Create(Attachment item)
	{
		return Create([item]);
	}

	public static MailAttachmentDataObject Create(IEnumerable<Attachment> items)
	{
		return Create(items, null);
	}

	public static MailAttachmentDataObject Create(IEnumerable<Attachment> items, IMail? parentItem)
	{
		return new MailAttachmentDataObject(items, parentItem, null, CreateEndAction());
	}

	public static MailAttachmentDataObject Create(IEnumerable<(Attachment, IMail)> items)
	{
		return new MailAttachmentDataObject(items, null, CreateEndAction());
	}

	private static Action<BaseDataObject> CreateEndAction()
	{
		static void EndAction(BaseDataObject dataObject)
		{
			// Only temp descriptors have streams to close; streams handed out by other descriptors
			// are left alone.
			if (dataObject is MailAttachmentDataObject obj)
			{
				var fileDescriptors = obj.descriptors.OfType<TempFileDescriptor>();
				foreach (TempFileDescriptor fd in fileDescriptors)
				{
					// this must be called after the drop operation completes
					fd.DisposeOpenedStreams();
				}
			}
		}

		return EndAction;
	}

	public static bool IsMailAttachmentDataObject(IDataObject dataObject)
	{
		return dataObject.GetDataPresent("MailAttachmentItems");
	}

	public static IEnumerable<Attachment> GetAttachments(IDataObject dataObject)
	{
		// Data is read when enumeration begins, since this is an iterator; anything other than a
		// List<Attachment> yields no items.
		if (dataObject.GetData("MailAttachmentItems") is List<Attachment> data)
		{
			foreach (var item in data)
				yield return item;
		}
	}

	public static DragDropEffects PasteFromDataObject(IDataObject dataObject, Folder folder)
	{
		// Returns None without side effects unless the folder is physical or a category and the
		// data carries an attachment list.
		if (!folder.IsPhysicalOrCategory)
			return DragDropEffects.None;

		if (dataObject.GetData("MailAttachmentItems") is not List<Attachment> shAttachments)
			return DragDropEffects.None;


		var savedItems = new Dictionary<Attachment, string>();
		List<string> filePaths = new();
		List<Attachment> filteredAttachments = new();

		foreach (var item in shAttachments)
		{
			// Each attachment is paired with a temporary path up front; GetItemType is then called
			// with this path before anything has been written to it.
			string tmpFilePath = MailClient.Utils.TemporaryFilesManager.GetTemporaryFileName(item.FileName, false);
			savedItems.Add(item, tmpFilePath);
		}

		// The Email check comes first, so a folder type carrying several flags is handled as a
		// mail folder; mail folders keep email and Outlook message files, calendar folders ICS,
		// contacts folders vCards, others nothing.
		if ((folder.Type & FolderType.Email) != 0)
		{
			foreach (var savedItem in savedItems)
			{
				var fileType = UIUtils.GetItemType(savedItem.Value);
				if (fileType == UIUtils.FileItemType.Email || fileType == UIUtils.FileItemType.OutlookMessage)
				{
					filteredAttachments.Add(savedItem.Key);
				}
			}
		}
		else if ((folder.Type & (FolderType.Calendar | FolderType.CalendarDeletedItems)) != 0)
		{
			foreach (var savedItem in savedItems)
			{
				var fileType = UIUtils.GetItemType(savedItem.Value);
				if (fileType == UIUtils.FileItemType.Ics)
				{
					filteredAttachments.Add(savedItem.Key);
				}
			}
		}
		else if ((folder.Type & FolderType.Contacts) != 0)
		{
			foreach (var savedItem in savedItems)
			{
				var fileType = UIUtils.GetItemType(savedItem.Value);
				if (fileType == UIUtils.FileItemType.VCard)
				{
					filteredAttachments.Add(savedItem.Key);
				}
			}
		}

		foreach (var item in filteredAttachments)
		{
			try
			{
				// A save that throws is skipped silently; only paths saved without error go on to
				// import.
				item.Save(savedItems[item]);
				filePaths.Add(savedItems[item]);
			}
			catch (Exception)
			{

			}

		}

		if ((folder.Type & FolderType.Email) != 0)
		{
			// Saved files are split by type so EML and MSG files each get their own importer and
			// modal progress dialog.
			List<string> filteredEml = new(), filteredMsg = new();
			foreach (var filePath in filePaths)
			{
				var filterType = UIUtils.GetItemType(filePath);
				if (filterType == UIUtils.FileItemType.Email)
				{
					filteredEml.Add(filePath);
				}
				else if (filterType == UIUtils.FileItemType.OutlookMessage)
				{
					filteredMsg.Add(filePath);
				}

			}

			if (filteredEml.Any())
			{
				var emlImport = new MailClient.Import.Eml.EmlImport(filteredEml);
				var importerJob = new MailClient.UI.Forms.ImporterJob(Resources.UI_base.Import, emlImport, new MailClient.UI.Forms.DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));

				using MailClient.UI.Forms.formProgress objForm = new(importerJob.Name, importerJob.ImportDataWorker, true);
				objForm.ShowDialog();
			}

			if (filteredMsg.Any())
			{
				var msgImport = new MailClient.Import.Msg.MsgImport(filteredMsg);
				var importerJob = new MailClient.UI.Forms.ImporterJob(Resources.UI_base.Import, msgImport, new MailClient.UI.Forms.DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));

				using MailClient.UI.Forms.formProgress objForm = new(importerJob.Name, importerJob.ImportDataWorker, true);
				objForm.ShowDialog();
			}

			// Copy is reported for any mail, calendar or contacts folder, even when no file was
			// imported.
			return DragDropEffects.Copy;
		}
		else if ((folder.Type & (FolderType.Calendar | FolderType.CalendarDeletedItems)) != 0)
		{
			var icsImport = new MailClient.Import.IcsImport(filePaths);
			var importerJob = new MailClient.UI.Forms.ImporterJob(Resources.UI_base.Import, icsImport, new MailClient.UI.Forms.DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));

			using MailClient.UI.Forms.formProgress objForm = new(importerJob.Name, importerJob.ImportDataWorker, true);
			objForm.ShowDialog();

			return DragDropEffects.Copy;
		}
		else if ((folder.Type & FolderType.Contacts) != 0)
		{
			var vcfImport = new MailClient.Import.VcfImport(filePaths);
			var importerJob = new MailClient.UI.Forms.ImporterJob(Resources.UI_base.Import, vcfImport, new MailClient.UI.Forms.DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));

			using MailClient.UI.Forms.formProgress objForm = new(importerJob.Name, importerJob.ImportDataWorker, true);
			objForm.ShowDialog();

			return DragDropEffects.Copy;
		}
		else
		{
			// For other folder types the saved paths are deleted, ignoring failures, and None is
			// returned.
			foreach (var item in filePaths)
			{
				try
				{
					File.Delete(item);
				}
				catch (Exception)
				{
					// ignore
				}
			}
		}

		return DragDropEffects.None;
	}
}
#nullable disable
