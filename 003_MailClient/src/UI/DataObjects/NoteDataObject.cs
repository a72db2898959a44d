/*
 * Wraps note items for clipboard and drag-and-drop, and turns dropped data back into notes in a
 * folder. The constructor stores the notes three ways: as file descriptors whose streams compose
 * each note on demand, as an in-process list under a private format, and as plain text.
 * PasteFromDataObject uses that list when present, moving or copying the undeleted note items.
 * Otherwise it passes dropped or promised files to Import, which splits them into note and ics
 * files and runs one import job with a progress dialog for each kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.UI.Commands;
using MailClient.UI.Commands;
using MailClient.Utils;
using MailClient.Storage.Application.Note;
using MailClient.Note;
using MailClient.Streams;
using MailClient.UI.Forms;
using MailClient.VObject;

namespace MailClient.UI.DataObjects
{
    class NoteDataObject : BaseDataObject
    {
        /// <summary>
        /// Format name for the in-process note list; IsNoteDataObject, PasteFromDataObject and
        /// GetNotes all read it back.
        /// </summary>
        const string DataObjectKey = "NoteItems";

        NoteDataObject(IEnumerable<INote> items)
        {
            var fileDescriptors = new List<FileDescriptor>();
            foreach (var item in items)
            {
                // Every item must be a NoteItem; any other INote makes this cast throw.
                var itemCopy = (NoteItem)item;
                var extension = ".note";
                // A note whose original object is a calendar Journal gets the .ics extension;
                // every other note gets .note.
                if (itemCopy.OriginalvNote != null && itemCopy.OriginalvNote is MailClient.VObject.CalendarComponents.Journal)
                    extension = ".ics";
                // Timestamps equal to the default DateTime stay null instead of being converted.
                // The stream is built only when a receiver asks for the content, and it composes
                // the vNote of the itemCopy captured in that iteration.
                var fileDescriptor = new FileDescriptor
                {
                    Name = item.Title + extension,
                    CreateTimeUtc = item.Created == default ? null : item.Created.ToUniversalTime(),
                    ChangeTimeUtc = item.LastModified == default ? null : item.LastModified.ToUniversalTime(),
                    GetStream = () => new ScatteredMemoryStream(System.Text.Encoding.UTF8.GetBytes(itemCopy.vNote.Compose()))
                };
                fileDescriptors.Add(fileDescriptor);
            }

            var descriptors = fileDescriptors.ToArray();

            SetData(descriptors);
            SetData(DataObjectKey, new List<INote>(items));

            // Text fallback holds, for each note, its title, created date, modified date and a
            // blank line.
            var flattenedText = new System.Text.StringBuilder();
            foreach (var item in items)
            {
                flattenedText.AppendLine(item.Title);
                flattenedText.AppendLine(DateTimeUtils.DateTimeToString2(item.Created));
                flattenedText.AppendLine(DateTimeUtils.DateTimeToString2(item.LastModified));
                flattenedText.AppendLine();
            }
            SetText(flattenedText.ToString());

            SetDragAndDropImage(Resources_MultiResImages.Note_32);
        }

        public static NoteDataObject Create<TItem>(IEnumerable<TItem> items) where TItem : INote
        {
            // OfType only upcasts here because TItem is constrained to INote, though it also drops
            // null items.
            return new NoteDataObject(items.OfType<INote>());
        }

        /// <summary>
        /// With includeFile true, any file drop or file promise counts, whatever the file types;
        /// Import later keeps only note and ics files.
        /// </summary>
        public static bool IsNoteDataObject(IDataObject dataObject, bool includeFile = true)
        {
            if (dataObject.GetDataPresent(DataObjectKey))
                return true;

            if (includeFile)
            {
                if (dataObject.GetDataPresent(DataFormats.FileDrop) || FileDataObject.IsFilePromise(dataObject))
                    return true;
            }

            return false;
        }

        public static ItemType GetCompatibleItemTypes(IDataObject dataObject)
        {
            return IsNoteDataObject(dataObject) ? ItemType.Note : ItemType.Unknown;
        }

        public static DragDropEffects PasteFromDataObject(IDataObject dataObject, Folder folder)
        {
            // Refuses folders whose type lacks the Note bit or that are neither physical nor a
            // category.
            if (((ItemType)folder.Type & ItemType.Note) == 0 || !folder.IsPhysicalOrCategory)
                return DragDropEffects.None;

            var notes = dataObject.GetData(DataObjectKey) as List<INote>;
            if (notes != null)
            {
                // Deduce desired effect (copy/move). Only these 2 are allowed.
                var dropEffectData = dataObject.GetData("Preferred DropEffect"); // DragDropEffects
                var desiredDropEffect = DragDropEffects.Copy;
                if (dropEffectData != null)
                {
                    // The preferred effect is read as a 4-byte integer from the MemoryStream; when
                    // it is absent, Copy is used.
                    desiredDropEffect = (DragDropEffects)new BinaryReader((MemoryStream)dropEffectData).ReadInt32();
                }
                // Link and any other effect are refused, so nothing is pasted.
                if (desiredDropEffect != DragDropEffects.Copy && desiredDropEffect != DragDropEffects.Move)
                    return DragDropEffects.None;

                try
                {
                    var jobTitle = desiredDropEffect == DragDropEffects.Move ? Resources.UI.Note.MovingNotes : Resources.UI.Note.CopyingNotes;

                    // Only NoteItem instances without the Deleted flag are moved or copied; other
                    // INote objects are skipped.
                    var alive = new List<NoteItem>(notes.Count);
                    foreach (var note in notes)
                    {
                        var noteItem = note as NoteItem;
                        if (noteItem != null)
                        {
                            if ((noteItem.Flags & MessageFlags.Deleted) == MessageFlags.None)
                            {
                                alive.Add(noteItem);
                            }
                        }
                    }

                    if (alive.Count > 0 && desiredDropEffect == DragDropEffects.Move)
                    {
                        // A move runs through a command that sets undo when it can, while a copy
                        // runs below as a long operation.
                        var foldersCommand = BaseMoveToFolderCommandFactory.Create(alive, folder,
                            null, Program.AccountManager, Program.Settings, Program.LongOperationService);
                        foldersCommand.SetUndoIfPossibleAndExecute();
                    }

                    if (alive.Count > 0 && desiredDropEffect != DragDropEffects.Move)
                    {
                        Program.LongOperationService.InitOperation(jobTitle,
                            cancellationToken =>
                            {
                                // Items are grouped by source folder, so each source's NoteItems
                                // collection copies its own group to the target in one CopyRange
                                // call that receives the cancellation token.
                                alive
                                    .GroupBy(i => i.Folder)
                                    .ToList()
                                    .ForEach(g => g.Key.NoteItems.CopyRange(g, folder, cancellationToken));
                            });
                    }
                }
                catch (TargetInvocationException ex)
                {
                    // An OperationException wrapped in a TargetInvocationException is shown as a
                    // warning and the requested effect is still returned; any other inner
                    // exception is rethrown.
                    var ex2 = ex.InnerException as OperationException;
                    if (ex2 != null)
                    {
                        MailClient.Common.UI.MessageBox.Show(ex2.Message, Resources.UI.Forms.ErrorTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        throw;
                    }
                }

                // Returned even when no item was alive, so the caller sees Copy or Move with
                // nothing changed.
                return desiredDropEffect;
            }


            // Process note items from vNote file
            if (dataObject.GetDataPresent(DataFormats.FileDrop))
            {
                var fileNames = dataObject.GetData(DataFormats.FileDrop) as string[];
                if (fileNames != null)
                {
                    // Copy is reported once any file names are present, even if none of them is a
                    // note or ics file.
                    Import(folder, fileNames);
                    return DragDropEffects.Copy;
                }
            }
            // Process note items from vNote file streamed from an external application
            else if (FileDataObject.IsFilePromise(dataObject))
            {
                // Each promised file is imported separately as it is received.
                FileDataObject.ReceivePromisedFiles(dataObject, file => Import(folder, new[] { file }));
                return DragDropEffects.Copy;
            }

            return DragDropEffects.None;
        }

        public static void Import(Folder folder, string[] fileNames)
        {
            var noteFileNames = new List<string>();
            var icsFileNames = new List<string>();
            // Files that are neither note nor ics are ignored.
            foreach (var fileName in fileNames)
            {
                if (UIUtils.GetItemType(fileName) == UIUtils.FileItemType.Note)
                {
                    noteFileNames.Add(fileName);
                }
                else if (UIUtils.GetItemType(fileName) == UIUtils.FileItemType.Ics)
                {
                    icsFileNames.Add(fileName);
                }
            }

            if (noteFileNames.Any())
            {
                var importer = new MailClient.Import.VNoteImport(noteFileNames);
                var job = new ImporterJob(Resources.UI_base.Import, importer, new DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));
                // ShowDialog blocks, so the note import finishes before the ics import starts.
                using (var formProgress = new formProgress(job.Name, job.ImportDataWorker, true))
                {
                    formProgress.ShowDialog();
                }
            }

            if (icsFileNames.Any())
            {
                var importer = new MailClient.Import.IcsImport(icsFileNames);
                var job = new ImporterJob(Resources.UI_base.Import, importer, new DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));
                using (var formProgress = new formProgress(job.Name, job.ImportDataWorker, true))
                {
                    formProgress.ShowDialog();
                }
            }
        }

        public static IEnumerable<INote> GetNotes(IDataObject dataObject)
        {
            // The iterator is lazy: non-NoteItem notes pass through unchanged and deleted
            // NoteItems are skipped at enumeration time.
            var notes = dataObject.GetData(DataObjectKey) as List<INote>;
            if (notes != null)
            {
                foreach (var note in notes)
                {
                    var noteItem = note as NoteItem;
                    if (noteItem == null)
                    {
                        yield return note;
                    } 
                    else if ((noteItem.Flags & MessageFlags.Deleted) == MessageFlags.None)
                    {
                        yield return noteItem;
                    }
                }
            }
        }
    }
}
