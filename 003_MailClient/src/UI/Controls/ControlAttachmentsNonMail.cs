/*
 * Shows the attachments of a non-mail item, filled from an IAttachmentsItem or a template, and
 * lets the user add files through a dialog, paste or drop. Files given by path become
 * AttachmentComposer objects. Dropped mails, calendar objects, contacts and notes are serialized
 * into in-memory streams and attached as .eml, calendar, .vcf or .note files. The list edited here
 * stays apart from the item until SaveAttachments copies it back, adding new entries and removing
 * those the user deleted. When AllowMultipleAttachments is false, each addition replaces the list
 * with its first entry.
 */
using AttachmentType = MailClient.Attachments.AttachmentType;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Note;
using MailClient.Resources.UI;
using MailClient.Schedule;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Template;
using MailClient.Streams;
using MailClient.UI.Attachments;
using MailClient.UI.DataObjects;
using MailClient.UI.Schedule;
using MailClient.Utils;
using MailClient.VObject;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls;

using Forms = MailClient.Resources.UI.Forms;
public class ControlAttachmentsNonMail : ControlAttachments<IAttachment>
{
	/// <summary>
	/// Set by LoadAttachments and passed to every AttachmentComposer built from a file path; it is
	/// null until LoadAttachments runs.
	/// </summary>
	private IAttachmentsItem attachmentsItem;
	/// <summary>
	/// When false, each addition clears the list and keeps only its first entry, and the file
	/// dialog allows a single selection.
	/// </summary>
	public bool AllowMultipleAttachments { get; set; } = true;

	private readonly IconListManager iconsManager = new IconListManager(new IconReader.IconSize[] { IconReader.IconSize.Small });


	public ControlAttachmentsNonMail()
	{
		// Needed so that OnDragEnter and OnDragDrop are raised at all.
		AllowDrop = true;
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		iconsManager.Dispose();
	}

	#region Public Methods
	/// <summary>
	/// Entries already shown are not cleared first.
	/// </summary>
	public void LoadAttachments(IAttachmentsItem attachmentsItem)
	{
		this.attachmentsItem = attachmentsItem;
		foreach (IAttachment attachment in attachmentsItem.Attachments)
		{
			this.AddExistingAttachment(attachment);
		}
	}

	/// <summary>
	/// Template attachments are added without setting attachmentsItem.
	/// </summary>
	public void LoadFromTemplate(Template template)
	{
		foreach (IAttachment attachment in template.UserAttachments)
		{
			AddExistingAttachment(attachment);
		}
	}

	private void AddExistingAttachment(IAttachment attachment)
	{
		// The stored filename serves as the list title.
		AttachmentInfo attachmentInfo = new AttachmentInfo(attachment, attachment.Filename,
			iconsManager.GetFileIcon(attachment.Filename));
		AddAttachments(new List<AttachmentInfo>() { attachmentInfo });
	}

	/// <summary>
	/// Paths that no longer exist are skipped silently. A directory asks first, then adds its
	/// top-level files only, through a recursive call that is applied before this batch. A path
	/// already attached is not added again.
	/// </summary>
	/// <summary>Adds the files (a list of them).</summary>
	public void AddAttachments(IEnumerable<string> filenames) => AddAttachments(filenames.ToArray());

	public void AddAttachments(params string[] filenames)
	{
		List<AttachmentInfo> attachments = new List<AttachmentInfo>();
		foreach (string filename in filenames)
		{
			// Paths that exist neither as file nor as directory are skipped before GetAttributes,
			// which would throw for them.
			if (System.IO.File.Exists(filename) || System.IO.Directory.Exists(filename))
			{
				if (System.IO.File.GetAttributes(filename).HasFlag(System.IO.FileAttributes.Directory))
				{
					DialogResult result = MessageBox.Show(this,
						string.Format(Forms.YouAreTryingToAttachDirectory, filename),
						Forms.AttachingADirectory,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2);
					if (result == DialogResult.Yes)
					{
						// Only Directory.GetFiles of this folder is passed, so subfolders are not
						// entered.
						AddAttachments(System.IO.Directory.GetFiles(filename));
					}
				}
				else
				{
					bool exists = false;
					foreach (IAttachment attachment in this.Attachments)
					{
						if (attachment.Filename == filename)
						{
							exists = true;
						}
					}
					if (!exists)
					{
						string text = System.IO.Path.GetFileName(filename);
						// The name without its folder is used as the attachment name and the list
						// title, while the full path and attachmentsItem are passed to the
						// composer.
						IAttachment attachment = new AttachmentComposer(AttachmentType.File, System.IO.Path.GetFileName(filename), string.Empty, filename, this.attachmentsItem, null);
                        attachments.Add(new AttachmentInfo(attachment, text, UIUtils.GetItemIcon(UIUtils.FileItemType.Unknown, filename)));
					}
				}
			}
		}

		// Runs even when nothing qualified; an empty list reaches AddAttachmentInfo through the
		// multiple branch.
		AddAttachments(attachments);
    }

	private void AddAttachments(List<AttachmentInfo> attachments)
	{
		// Example in single mode: three dropped files clear the list and only the first stays. An
		// empty batch leaves the current entry in place.
		if (!AllowMultipleAttachments && attachments.Any())
		{
			ClearAttachments();
			AddAttachmentInfo(attachments.First());
		}
		else
		{
			AddAttachmentInfo(attachments);
		}
	}

	public void ShowAddDialog()
	{
		string[] filenames = null;
		using (OpenFileDialog dialog = new OpenFileDialog())
		{
			dialog.RestoreDirectory = true;
			dialog.CheckFileExists = true;
			dialog.CheckPathExists = true;
			// The dialog allows several files only when the control accepts several attachments.
			dialog.Multiselect = AllowMultipleAttachments;
			try
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					filenames = dialog.FileNames;
				}
			}
			catch (System.InvalidOperationException ex)
			{
				// The dialog failure is shown, and filenames stays null, so nothing is added.
				MessageBox.Show(this, string.Format(Forms.OpeningFilesFailed, ex.Message), Forms.OpeningFilesFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		if (filenames != null)
		{
			AddAttachments(filenames);
		}
	}

	public void SaveAttachments(IAttachmentsItem attachmentsItem)
	{
        // Starts as every item attachment; each one still in the list is taken out, and whatever
        // remains is deleted from the item.
        List<IAttachment> toRemove = new List<IAttachment>(attachmentsItem.Attachments);
		foreach (IAttachment attachment in this.Attachments)
		{
			if (attachment is AttachmentComposer && !((AttachmentComposer)attachment).AttachmentSourceExists())
				throw new System.IO.FileNotFoundException(attachment.Filename);

			if (!attachmentsItem.Attachments.Contains(attachment))
			{
				attachmentsItem.Attachments.Add(attachment);
			}
			else
			{
				toRemove.Remove(attachment);
			}
		}

        foreach (var attachment in toRemove) //Delete attachments, which were removed
            attachmentsItem.Attachments.Remove(attachment);
    }

	public IEnumerable<IAttachment> GetAttachments()
	{
		return this.Attachments;
	}
	#endregion

	protected override void OpenOrSave(IAttachment attachment)
	{
		// Each attachment is handled through its own ParentItem, not through attachmentsItem.
		MailClient.UI.Attachments.CommonOperations.OpenOrSaveAttachment(ParentForm, attachment.ParentItem, attachment);
	}

	protected override void OpenAttachments(bool all)
	{
		// Attachments are opened one at a time.
		foreach (IAttachment attachment in new List<IAttachment>(all ? Attachments : SelectedAttachments))
		{
			MailClient.UI.Attachments.CommonOperations.OpenAttachment(ParentForm, attachment.ParentItem, attachment);
		}
	}

	protected override void SaveAttachments(bool all)
	{
		foreach (IAttachment attachment in new List<IAttachment>(all ? Attachments : SelectedAttachments))
		{
			MailClient.UI.Attachments.CommonOperations.SaveAttachment(ParentForm, attachment.ParentItem, attachment);
		}
	}
    
    protected override bool PreviewAttachments(bool all)
    {
        return MailClient.UI.Attachments.CommonOperations.PreviewAttachments(ParentForm, new List<IAttachment>(all ? Attachments : SelectedAttachments));
    }

    protected override void StartDrag()
	{
		AttachmentDataObject dataObject = AttachmentDataObject.Create(SelectedAttachments);
		DoDragDrop(dataObject, DragDropEffects.All);
	}

	protected override void CopyToClipboard()
	{
		AttachmentDataObject dataObject = AttachmentDataObject.Create(SelectedAttachments);
		try
		{
			Clipboard.SetDataObject(dataObject);
		}
		catch (ExternalException)
		{

		}
	}

	public void OnDragEnterFromControl(DragEventArgs drgevent)
	{
		// While dragged is set, the drop is refused here; otherwise the same format checks as a
		// direct drag-enter apply.
		if (dragged)
		{
			drgevent.Effect = DragDropEffects.None;
		}
		else
		{
			OnDragEnter(drgevent);
		}
	}


	protected override void OnDragEnter(DragEventArgs drgevent)
	{
		// Any recognized format offers a Move; other data keeps the effect it arrived with.
		if (drgevent.Data.GetDataPresent("FileDrop") ||
			MailAttachmentDataObject.IsMailAttachmentDataObject(drgevent.Data) ||
			AttachmentDataObject.IsAttachmentDataObject(drgevent.Data) ||
			MailDataObject.IsMailDataObject(drgevent.Data) ||
			ScheduleDataObject.IsScheduleDataObject(drgevent.Data) ||
			ContactDataObject.IsContactDataObject(drgevent.Data) ||
			NoteDataObject.IsNoteDataObject(drgevent.Data, true) ||
			FileDataObject.IsFileDataObject(drgevent.Data) ||
            FileDataObject.IsFilePromise(drgevent.Data))
		{
			drgevent.Effect = DragDropEffects.Move;
		}

		base.OnDragEnter(drgevent);
	}

	public bool PasteFromDataObject(IDataObject dataObject)
	{
		// Checks formats in a fixed order and returns true after the first format that added
		// something, so later formats in the same data object are not used.
		int attachmentsCount = 0;
		if (dataObject.GetDataPresent("FileDrop"))
		{
			if (dataObject.GetData("FileDrop") is string[] files)
			{
				AddAttachments(files);
				// A file drop counts once, however many paths it holds.
				attachmentsCount++;
			}
			if (attachmentsCount > 0)
			{
				return true;
			}
		}

		// Both the plain and the mail attachment loops run for either kind of data object.
		if (AttachmentDataObject.IsAttachmentDataObject(dataObject) || MailAttachmentDataObject.IsMailAttachmentDataObject(dataObject))
		{
            //Plain attachments
			foreach (IAttachment attachment in AttachmentDataObject.GetAttachments(dataObject))
			{
				using (attachment.ContentStream)
				{
					AddExistingAttachment(new AttachmentComposer(AttachmentType.File, attachment.Filename, attachment.Description, attachment.ContentStream, null));
					attachmentsCount++;
				}
			}

            //Mail attachments
            try
            {
                foreach (Attachment attachment in MailAttachmentDataObject.GetAttachments(dataObject))
                {
                    using (attachment.ContentStream)
                    {
                        AddExistingAttachment(new AttachmentComposer(AttachmentType.File, attachment.FileName ?? string.Empty, attachment.DisplayName ?? string.Empty, attachment.ContentStream, null));
                        attachmentsCount++;
                    }
                }
            }
            catch (NotDownloadedException ex)
            {
                MailClient.Common.UI.MessageBox.Show(ex.Message, Forms.ErrorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            catch (ObjectDisposedException ex)
            {
                MailClient.Common.UI.MessageBox.Show(ex.Message, Forms.ErrorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
			if (attachmentsCount > 0)
			{
				return true;
			}
		}

		if (MailDataObject.IsMailDataObject(dataObject))
		{
            try
            {
                foreach (IMail mail in MailDataObject.GetMails(dataObject))
                {
                    MailView mailView = new MailView(mail, null);
                    // The mail is serialized through MailView, and its subject plus ".eml" serves
                    // as both name and description, with type message/rfc822.
                    AddExistingAttachment(new AttachmentComposer(AttachmentType.File, mail.Envelope.Subject + ".eml", mail.Envelope.Subject + ".eml", mailView.Stream, null, "message/rfc822"));
                    attachmentsCount++;
                }
            }
            catch (NotDownloadedException ex)
            {
                MailClient.Common.UI.MessageBox.Show(ex.Message, Forms.ErrorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            catch (ObjectDisposedException ex)
            {
                MailClient.Common.UI.MessageBox.Show(ex.Message, Forms.ErrorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            if (attachmentsCount > 0)
			{
				return true;
			}
		}

		if (ScheduleDataObject.IsScheduleDataObject(dataObject))
		{
			foreach (IScheduleObject scheduleObject in ScheduleDataObject.GetScheduleObjects(dataObject))
			{
				// The selected scope is composed to text and encoded as UTF-8 in memory, with no
				// temporary file.
				string schedule = scheduleObject.GetCalendar(CalendarScope.Selected, ScheduleConvertOptions.None).Compose();
				ScatteredMemoryStream stream = new ScatteredMemoryStream(Encoding.UTF8.GetBytes(schedule));
                string filename = MailClient.UI.Schedule.CommonOperations.GenerateFilename(scheduleObject);
                AddExistingAttachment(new AttachmentComposer(AttachmentType.File, filename,  filename, stream, null, "text/calendar"));
				attachmentsCount++;
			}
			if (attachmentsCount > 0)
			{
				return true;
			}
		}


		if (ContactDataObject.IsContactDataObject(dataObject))
		{
			foreach (IContact contact in ContactDataObject.GetContacts(dataObject))
			{
				// Composed as a version 3.0 card. A caption that is already a valid file name,
				// such as Team, gives Team.vcf.
				string contactText = contact.GetCard(new Version(3, 0)).Compose();
				ScatteredMemoryStream stream = new ScatteredMemoryStream(Encoding.UTF8.GetBytes(contactText));
				string filename = PathUtils.CreateValidFilename(contact.Caption + ".vcf");
				AddExistingAttachment(new AttachmentComposer(AttachmentType.File, filename, filename, stream, null, "text/directory"));
				attachmentsCount++;
			}
			if (attachmentsCount > 0)
			{
				return true;
			}
		}

		if (NoteDataObject.IsNoteDataObject(dataObject, true))
		{
			foreach (INote note in NoteDataObject.GetNotes(dataObject))
			{
				string noteText = note.vNote.Compose();
				ScatteredMemoryStream stream = new ScatteredMemoryStream(Encoding.UTF8.GetBytes(noteText));
				string filename = PathUtils.CreateValidFilename(note.Title + ".note");
				AddExistingAttachment(new AttachmentComposer(AttachmentType.File, filename, filename, stream, null, "text/x-vnote"));
				attachmentsCount++;
			}
			if (attachmentsCount > 0)
			{
				return true;
			}
		}

        if (FileDataObject.IsFileDataObject(dataObject))
        {
            // File contents are written to temporary files first, then added by path like a normal
            // file drop.
            string[] result = FileDataObject.SaveFilesToTemp(this, dataObject);
            if(result.Length > 0)
            {
                AddAttachments(result);
                attachmentsCount += result.Length;
            }
        }

        if (FileDataObject.IsFilePromise(dataObject))
        {
            // Promised files arrive one path at a time through the callback, which does nothing
            // once the control is disposed. The result of ReceivePromisedFiles is returned as is.
            return FileDataObject.ReceivePromisedFiles(dataObject, path =>
            {
                if (IsDisposed) return;
                AddAttachments(new[] { path });
            });
        }

		return false;
    }

    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        // A drop is not pasted while dragged is set; after a successful paste, the effect is set
        // to None before the base handler runs.
        if (!dragged && this.PasteFromDataObject(drgevent.Data))
        {
            drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
        }
        base.OnDragDrop(drgevent);
    }
}
