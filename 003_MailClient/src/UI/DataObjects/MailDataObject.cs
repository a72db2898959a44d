/*
 * Packages selected mails, or conversation rows, as a Windows Forms data object for drag-and-drop
 * and the clipboard, and turns such data objects back into mail operations on a target folder.
 * Each mail is offered to other applications as an .eml file descriptor whose content is produced
 * lazily, downloading the message first when needed. The same object also carries the in-process
 * lists under the "MailItems" and "ConversationItems" keys, plus the source folder and category
 * names. On paste, PasteFromDataObject reads those keys back through GetMails, which expands
 * conversations with GetMailsConversation, and then moves, copies, imports or opens forms
 * depending on the target folder type. Dropped .eml and .msg files go through Import, which runs
 * an import job behind a modal progress dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Import.Eml;
using MailClient.Import.Msg;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Synchronization;
using MailClient.UI.Forms;
using Resources_base = MailClient.Resources.UI.Controls_base;
using MailClient.UI.Commands;
using MailClient.UI.Commands;
using Resources_Mail = MailClient.Resources.UI.Mail;
using Resources_Forms = MailClient.Resources.UI.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.DataObjects
{
    /// <summary>
    /// Both constructors are private, so instances come only from the static Create overloads. The
    /// constructor fills every data format once, and only the clipboard overload sets a preferred
    /// drop effect afterwards.
    /// </summary>
    public class MailDataObject : BaseDataObject
    {
        /// <summary>
        /// Builds the data object from plain mails in this order: one file descriptor per mail,
        /// then the mail list itself, then the source folder data, then the drag image.
        /// </summary>
        private MailDataObject(List<IMail> items, Storage.Application.Folder sourceFolder)
        {
            List<FileDescriptor> fileDescriptors = new List<FileDescriptor>();
            // The descriptors and the stored list are taken from this snapshot, so later changes
            // to the caller's list do not reach the data object.
            List<IMail> itemsCopy = items.ToList();
            foreach (IMail item in itemsCopy)
            {
                DateTime date = item.Envelope.OriginationDate;
                // Example: a mail whose header date could not be parsed has OriginationDate equal
                // to DateTime.MinValue. If it is a MailItem with a received date, that received
                // date becomes the file's change time; otherwise MinValue is kept.
                if (date == DateTime.MinValue && item is MailItem mi && mi.ReceivedDate != DateTime.MinValue)
                {
                    // In some rare cases origination date of mail header is invalid and first error is shown in Accounts window.
                    // So in this rare case we can use received date - it can be found out is in DownloadListView or Mail Preview.
                    date = mi.ReceivedDate;
                }

                IMail itemCopy = item; // We need its separate instance because we pass it to the lambda below. Don't join with the var above!

                // The file name is the subject followed by ".eml" with nothing else added, so two
                // mails with the same subject get the same name.
                FileDescriptor fileDescriptor = new FileDescriptor
                {
                    Name = item.Envelope.Subject + ".eml",
                    ChangeTimeUtc = date,
                    GetStream = () =>
                    {
                        // GetStream runs only when a drop target asks for the content. A MailItem
                        // whose download state is not Downloaded is first prefetched at the
                        // highest priority, and the calling thread blocks on the event until the
                        // prefetch callback sets it, so MailView below sees the whole message.
                        if (itemCopy is MailItem mailWithoutPreview && mailWithoutPreview.DataObject is { } repo && repo.DownloadState != MailDownloadState.Downloaded)
                        {
                            using (var completed = new ManualResetEventSlim())
                            {
                                mailWithoutPreview.Folder.MailItems.Prefetch(new[] { mailWithoutPreview }, PrefetchType.Highest, SynchronizationPriority.High, _ => completed.Set());
                                completed.Wait();
                            }
                        }

                        // Do not use itemCopy synchronously - it can be IMail! It is converted to MailItem and the preview is syncrhonously computed in MailView constructor.
                        return new MailView(itemCopy).Stream;
                    }
                };
                fileDescriptors.Add(fileDescriptor);
            }

            IFileDescriptor[] fileDescriptorsArray = fileDescriptors.ToArray();
            SetData(fileDescriptorsArray);

            // This is the key that GetMails and IsMailDataObject look for. GetMails accepts the
            // value only as a List<IMail>, which this list is.
            SetData("MailItems", itemsCopy);

            if (sourceFolder != null)
            {
                // Category names are stored so that PasteFromDataObject can pass them on to the
                // move command.
                SetData("SourceFolder", sourceFolder);
                if (sourceFolder.AssociatedCategoryName != null) SetData("CategoryName", sourceFolder.AssociatedCategoryName);
                // Normal virtual folders should have only one related category.
                // But search ones have categories in each related physcial folders and these can be merged into one virtual search category folder.
                if (sourceFolder.QueryTextAndFolders?.Folders != null)
                {
                    // For a search folder, the categories of all the folders it queries are
                    // gathered. The array is stored only when at least one is found, and it may
                    // hold the same name more than once.
                    var categoryNames = sourceFolder.QueryTextAndFolders.Folders
                        .Where(f => f.AssociatedCategoryName != null)
                        .Select(f => f.AssociatedCategoryName)
                        .ToArray();
                    if (categoryNames.Length > 0) SetData("CategoryNames", categoryNames);
                }
            }

            SetDragAndDropImage(Resources_MultiResImages.Mail_32);
        }

        /// <summary>
        /// Variant for conversation list rows. A row with a null Mail stands for a whole
        /// conversation, and a row with a Mail stands for that single message.
        /// </summary>
        private MailDataObject(List<(ConversationItem Conversation, MailItem Mail)> items, Storage.Application.Folder sourceFolder)
        {
            var fileDescriptors = new List<FileDescriptor>();
            var itemsCopy = items.ToList();
            var conversations = items
                .Where(i => i.Mail == null)
                .Select(i => i.Conversation)
                .OfType<ConversationItem>()
                .ToList();

            var mailItems = items
                .Where(i => i.Mail != null)
                .Select(i => i.Mail)
                .OfType<IMail>()
                .ToList();

            // Conversations are expanded with all set to true, so each conversation's mails are
            // looked up in the conversation's own folder. Union drops a mail equal to one already
            // produced, so a mail dragged both inside a conversation and as a single row gets only
            // one file descriptor.
            foreach (IMail item in GetMailsConversation(conversations, sourceFolder, true).Union(mailItems))
            {
                DateTime date = item.Envelope.OriginationDate;
                if (date == DateTime.MinValue && item is MailItem mi && mi.ReceivedDate != DateTime.MinValue)
                {
                    // In some rare cases origination date of mail header is invalid and first error is shown in Accounts window.
                    // So in this rare case we can use received date - it can be found out is in DownloadListView or Mail Preview.
                    date = mi.ReceivedDate;
                }

                IMail itemCopy = item; // We need its separate instance because we pass it to the lambda below. Don't join with the var above!

                FileDescriptor fileDescriptor = new FileDescriptor
                {
                    Name = item.Envelope.Subject + ".eml",
                    ChangeTimeUtc = date,
                    GetStream = () =>
                    {
                        if (itemCopy is MailItem mailWithoutPreview && mailWithoutPreview.DataObject is { } repo && repo.DownloadState != MailDownloadState.Downloaded)
                        {
                            using (var completed = new ManualResetEventSlim())
                            {
                                mailWithoutPreview.Folder.MailItems.Prefetch(new[] { mailWithoutPreview }, PrefetchType.Highest, SynchronizationPriority.High, _ => completed.Set());
                                completed.Wait();
                            }
                        }

                        // Do not use itemCopy synchronously - it can be IMail! It is converted to MailItem and the preview is syncrhonously computed in MailView constructor.
                        return new MailView(itemCopy).Stream;
                    }
                };
                fileDescriptors.Add(fileDescriptor);
            }

            IFileDescriptor[] fileDescriptorsArray = fileDescriptors.ToArray();
            SetData(fileDescriptorsArray);


            // Each key is set only when its list is not empty, so IsConversationDataObject is true
            // only when at least one whole conversation was dragged. Both lists have exactly the
            // types that GetMails casts to.
            if (conversations.Any())
                SetData("ConversationItems", conversations);
            if (mailItems.Any())
                SetData("MailItems", mailItems);

            if (sourceFolder != null)
            {
                SetData("SourceFolder", sourceFolder);
                if (sourceFolder.AssociatedCategoryName != null) SetData("CategoryName", sourceFolder.AssociatedCategoryName);
                // Normal virtual folders should have only one related category.
                // But search ones have categories in each related physcial folders and these can be merged into one virtual search category folder.
                if (sourceFolder.QueryTextAndFolders?.Folders != null)
                {
                    var categoryNames = sourceFolder.QueryTextAndFolders.Folders
                        .Where(f => f.AssociatedCategoryName != null)
                        .Select(f => f.AssociatedCategoryName)
                        .ToArray();
                    if (categoryNames.Length > 0) SetData("CategoryNames", categoryNames);
                }
            }

            SetDragAndDropImage(Resources_MultiResImages.Mail_32);
        }



        /// <summary>
        /// Hides the base class's Create of the same shape. With no source folder, no category data
        /// is stored, and a later paste calls GetMails with all set to true.
        /// </summary>
        public static new MailDataObject Create<TItem>(IEnumerable<TItem> items) where TItem : IMail
        {
            return new MailDataObject(items.Cast<IMail>().ToList(), null);
        }

        public static MailDataObject Create<TItem>(IEnumerable<TItem> items, Storage.Application.Folder sourceFolder) where TItem : IMail
        {
            return new MailDataObject(items.Cast<IMail>().ToList(), sourceFolder);
        }

        public static MailDataObject Create(IEnumerable<(ConversationItem Conversation, MailItem Mail)> items, Storage.Application.Folder sourceFolder)
        {
            return new MailDataObject(items.ToList(), sourceFolder);
        }

        /// <summary>
        /// The mails for the clipboard, to be moved (<paramref name="cut"/>) or copied when pasted;
        /// they come from the folder of the first stored one.
        /// </summary>
        public static MailDataObject Create<TItem>(IEnumerable<TItem> items, bool cut) where TItem : IMail
        {
            // Example: for two IMail objects that are not MailItems followed by a MailItem stored
            // in folder F, the source folder is F. With no MailItem in the list it is null.
            var list = items.Cast<IMail>().ToList();
            var dataObject = new MailDataObject(list, list.OfType<MailItem>().FirstOrDefault()?.Folder);
            // Move marks a cut, so a paste that honours the preferred effect moves the mails
            // instead of copying them.
            dataObject.PreferredDropEffect = cut ? DragDropEffects.Move : DragDropEffects.Copy;
            return dataObject;
        }

        /// <summary>Pastes the mails on the clipboard into the folder.</summary>
        public static DragDropEffects PasteFromClipboard(Storage.Application.Folder folder)
        {
            // With nothing on the clipboard the result is None, and no folder is touched.
            IDataObject? dataObject = Clipboard.GetDataObject();
            return dataObject == null ? DragDropEffects.None : PasteFromDataObject(dataObject, folder);
        }

        public static bool IsMailDataObject(IDataObject dataObject)
        {
            return IsMailDataObject(dataObject, true);
        }
        public static bool IsConversationDataObject(IDataObject dataObject)
        {
            return dataObject.GetDataPresent("ConversationItems");
        }

        /// <summary>
        /// The mail and conversation keys always count. A plain file drop counts only when
        /// includeFile is true, which lets PasteFromDataObject tell dragged mails apart from
        /// dropped files.
        /// </summary>
        public static bool IsMailDataObject(IDataObject dataObject, bool includeFile)
        {
            if (dataObject.GetDataPresent("MailItems")) return true;
            if (dataObject.GetDataPresent("ConversationItems")) return true;
            if (includeFile && dataObject.GetDataPresent("FileDrop")) return true;
            return false;
        }
        public static ItemType GetCompatibleItemTypes(IDataObject dataObject)
        {
            if (IsMailDataObject(dataObject)) return ItemType.Mail;
            return ItemType.None;
        }

        /// <summary>
        /// Returns the mails of the given conversations lazily, so the queries run only when the
        /// result is enumerated. When all is false and the source folder is physical or a category,
        /// every conversation id is looked up in that one folder. Otherwise the conversations are
        /// grouped by their own folder and each group is queried there, with one filtered folder
        /// per group.
        /// </summary>
        static IEnumerable<IMail> GetMailsConversation(IEnumerable<ConversationItem> items, Storage.Application.Folder sourceFolder, bool all)
        {
            if (sourceFolder != null && sourceFolder.IsPhysicalOrCategory && !all)
            {
                foreach (MailItem mailItem in sourceFolder.CreateFilteredFolder(new ConversationIdQuery(items.Select(i => i.ConversationId).ToArray())).MailItems)
                    yield return mailItem;
            }
            else
            {

                foreach (var grp in items.GroupBy(i => i.Folder))
                {
                    foreach (MailItem mailItem in grp.Key.CreateFilteredFolder(new ConversationIdQuery(grp.Select(i => i.ConversationId).ToArray())).MailItems)
                        yield return mailItem;
                }
            }
        }

        public static Storage.Application.Folder GetSourceFolder(IDataObject dataObject)
        {
            return dataObject.GetData("SourceFolder") as Storage.Application.Folder;
        }

        public static IEnumerable<IMail> GetMails(IDataObject dataObject)
        {
            return GetMails(dataObject, true);
        }

        /// <summary>
        /// Enumerated lazily: direct mails come first, then conversation mails. A MailItem marked
        /// for deletion is skipped, while an IMail that is not a MailItem is always returned.
        /// Example: with mails A and B stored and a conversation holding B and C, the result is A,
        /// B, C, because Except removes the B that was already returned.
        /// </summary>
        public static IEnumerable<IMail> GetMails(IDataObject dataObject, bool all)
        {
            var returnedMailItems = new HashSet<MailItem>();

            if (dataObject.GetData("MailItems") is List<IMail> mails)
            {
                foreach (IMail mail in mails)
                {
                    if (mail is not MailItem mailItem)
                    {
                        yield return mail;
                        continue;
                    }
                    if (!mailItem.Flags.HasFlag(MailItem.IsMarkedForDeletion))
                    {
                        returnedMailItems.Add(mailItem);
                        yield return mailItem;
                    }
                }
            }

            var sourceFolder = GetSourceFolder(dataObject);
            if (dataObject.GetData("ConversationItems") is List<ConversationItem> conversations)
            {
                // Except builds its exclusion set when this loop starts. By then the first loop
                // has finished filling returnedMailItems, so the set is complete here.
                foreach (var item in GetMailsConversation(conversations, sourceFolder, all).Except(returnedMailItems))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Builds a short header summary with one line per field. The Cc line appears only when
        /// there are Cc recipients, and a null mail gives an empty string.
        /// </summary>
        static string GetTextRepresentation(IMail mail)
        {
            StringBuilder sb = new StringBuilder();

            if (mail != null)
            {
                sb.Append(Resources_base.From);
                sb.Append(' ');
                sb.AppendLine(mail.Envelope.From.ToString());

                sb.Append(Resources_base.To);
                sb.Append(' ');
                sb.AppendLine(mail.Envelope.To.ToString());

                if (mail.Envelope.CC.Count > 0)
                {
                    sb.Append(Resources_base.Cc);
                    sb.Append(' ');
                    sb.AppendLine(mail.Envelope.CC.ToString());
                }

                sb.Append(Resources_base.Subject);
                sb.Append(' ');
                sb.AppendLine(mail.Envelope.Subject);

                sb.Append(Resources_base.Date);
                sb.Append(' ');
                DateTime localDate = mail.Envelope.OriginationDate.ToLocalTime();
                // The date is converted to local time before it is checked against the range that
                // the current culture's calendar supports.
                if (localDate < CultureInfo.CurrentCulture.Calendar.MinSupportedDateTime
                    || localDate > CultureInfo.CurrentCulture.Calendar.MaxSupportedDateTime)
                {
                    // Don't show invalid date because it causes error when dragging items.
                    sb.AppendLine("-");
                }
                else
                {
                    sb.AppendLine(localDate.ToShortDateString());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the effect actually applied. It returns None when the folder is neither physical
        /// nor a category, when the folder type has no matching branch, or when the data holds
        /// nothing that this folder type accepts. Mail folders try dragged mails, dropped file
        /// paths, promised files and Outlook message data, in that order. Calendar and task folders
        /// open one form per mail.
        /// </summary>
        public static DragDropEffects PasteFromDataObject(IDataObject dataObject, Storage.Application.Folder folder)
        {
            if (!folder.IsPhysicalOrCategory) return DragDropEffects.None;

            if ((folder.Type & FolderType.Mail) != 0)
            {
                bool isFileDataObject = FileDataObject.IsFileDataObject(dataObject);  // This should be computed before the mails check. Otherwise drop files are moved into folder, no more saved.
                if (IsMailDataObject(dataObject, false))
                {
                    Storage.Application.Folder sourceFolder = GetSourceFolder(dataObject);
                    // all is true when the source is unknown or belongs to another account, so
                    // conversations are then expanded in their own folders rather than in the
                    // source folder.
                    List<IMail> mails = GetMails(dataObject, sourceFolder == null || sourceFolder.Account != folder.Account).ToList();   // We check sourceFolder being not null because there is no move operation for conversation mails
                    string categoryNameDragged = dataObject.GetData("CategoryName") as string;
                    List<string> categoryNames = new List<string>();
                    // The dragged folder's own category and the categories gathered from a search
                    // folder are merged into one list for the move command.
                    if (dataObject.GetData("CategoryNames") is string[] c) categoryNames.AddRange(c);
                    if (categoryNameDragged is not null) categoryNames.Add(categoryNameDragged);

                    Cursor.Current = Cursors.WaitCursor;
                    // The preferred effect is read as a memory stream holding a 32-bit value, and
                    // without it the paste copies. Any value other than Move or Copy, such as
                    // Link, ends the paste with None.
                    var resultObj = dataObject.GetData("Preferred DropEffect");
                    DragDropEffects result = DragDropEffects.Copy;
                    if (resultObj != null)
                    {
                        using (var reader = new BinaryReader((MemoryStream)resultObj))
                        {
                            result = (DragDropEffects)reader.ReadInt32();
                        }
                    }

                    if (result != DragDropEffects.Move && result != DragDropEffects.Copy)
                    {
                        return DragDropEffects.None;
                    }

                    try
                    {
                        string operationTile = result == DragDropEffects.Move ? Resources_Mail.MoveMails : Resources_Mail.CopyMails;
                        var alive = new List<MailItem>();
                        var newMails = new List<MailItem>();
                        // Stored MailItems can be moved or copied between folders. Any other IMail
                        // is wrapped in a new MailItem and can only be added.
                        foreach (IMail mail in mails)
                        {
                            if (mail is MailItem mail2)
                                alive.Add(mail2);
                            else
                                newMails.Add(new MailItem(mail));
                        }
                        // A move goes through the command factory so that it can be undone where
                        // possible. It does not use the long operation below.
                        if (alive.Count > 0 && result == DragDropEffects.Move)
                        {
                            var cmd = BaseMoveToFolderCommandFactory.Create(alive, folder, categoryNames, Program.AccountManager, Program.Settings, Program.LongOperationService);
                            cmd.SetUndoIfPossibleAndExecute();
                        }

                        if ((alive.Count > 0 && result != DragDropEffects.Move) || newMails.Count > 0)
                        {
                            // Copies and additions run as one long operation with a cancellation
                            // token. Copies are grouped by source folder because CopyRange is
                            // called on each source folder's mail collection.
                            Program.LongOperationService.InitOperation(operationTile, token =>
                            {
                                if (alive.Count > 0 && result != DragDropEffects.Move)
                                {
                                    var groups = alive.GroupBy(i => i.Folder).ToList();
                                    groups.ForEach(g =>
                                    {
                                        g.Key.MailItems.CopyRange(g, folder, token, null);
                                    });
                                }

                                if (newMails.Count > 0)
                                {
                                    folder.MailItems.AddRange(newMails, token);
                                }
                            });
                        }
                    }
                    catch (TargetInvocationException invocationException)
                    {
                        // Only an OperationException wrapped in a TargetInvocationException is
                        // shown to the user, as a warning. Any other wrapped error is rethrown.
                        if (invocationException.InnerException is OperationException operationException)
                        {
                            MessageBox.Show(UIUtils.FindTopLevelForm(), operationException.Message, Resources_Forms.ErrorTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                        else
                            throw;
                    }
                    Cursor.Current = Cursors.Default;
                    // Returns the requested effect even when an OperationException was caught and
                    // a warning was shown.
                    return result;
                }

                // Dropped file paths are handed to Import, which keeps only the paths whose
                // detected type is an e-mail or an Outlook message.
                string[] fileNames = dataObject.GetData("FileDrop") as string[];

                if (fileNames != null)
                {
                    Import(folder, fileNames);
                    return DragDropEffects.Copy;
                }

                if (FileDataObject.IsFilePromise(dataObject))
                {
                    // Each promised file is imported as soon as it is received, with one Import
                    // call per file.
                    FileDataObject.ReceivePromisedFiles(dataObject, file =>
                    {
                        Import(folder, new[] { file });
                    });

                    return DragDropEffects.Copy;
                }

                if (isFileDataObject)
                {
                    FileDataObject fileDataObject = new FileDataObject(dataObject);
                    if (fileDataObject.IsValidMsgData)
                    {
                        // Null streams are filtered out before the import, and the import job runs
                        // behind a modal progress dialog.
                        Stream[] files = fileDataObject.GetData("FileContents") as Stream[];
                        if (files != null)
                        {
                            MsgImport imp = new MsgImport(files.Where(s => s != null));
                            ImporterJob job = new ImporterJob(UI_base.Import, imp, new DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));

                            using (formProgress progressForm = new formProgress(job.Name, job.ImportDataWorker))
                            {
                                progressForm.ShowDialog(UIUtils.FindTopLevelForm());
                            }
                        }
                    }
                }
            }
            else if ((folder.Type & FolderType.Calendar) != 0)
            {
                if (IsMailDataObject(dataObject))
                {
                    // GetMails is called with all set to true. Each mail, wrapped in a new
                    // MailItem when needed, opens its own event form, so dropping several mails
                    // opens several forms.
                    foreach (IMail mail in GetMails(dataObject))
                    {
                        if (mail is MailItem mailItem)
                            formEvent.ShowEventForm(folder, mailItem);
                        else
                            formEvent.ShowEventForm(folder, new MailItem(mail));
                    }

                    return DragDropEffects.Copy;
                }
            }
            else if ((folder.Type & FolderType.Task) != 0)
            {
                if (IsMailDataObject(dataObject))
                {
                    // Works like the calendar branch, but opens one task form per mail.
                    foreach (IMail mail in GetMails(dataObject))
                    {
                        if (mail is MailItem mailItem)
                            formTask.ShowTaskForm(folder, mailItem);
                        else
                            formTask.ShowTaskForm(folder, new MailItem(mail));
                    }

                    return DragDropEffects.Copy;
                }
            }

            return DragDropEffects.None;
        }

        /// <summary>
        /// Splits the paths by the type that UIUtils.GetItemType reports, and ignores paths of any
        /// other type. E-mail files are imported first, then Outlook messages, each group as one
        /// job whose modal progress dialog blocks until it closes. Example: for three paths
        /// reported as Email, OutlookMessage and something else, one EML job with one file runs,
        /// then one MSG job with one file, and the third path is dropped.
        /// </summary>
        public static void Import(Storage.Application.Folder folder, string[] fileNames)
        {
            List<string> fileNamesMails = new List<string>();
            List<string> fileNamesMessages = new List<string>();

            foreach (string fileName in fileNames)
            {
                UIUtils.FileItemType itemType = UIUtils.GetItemType(fileName);
                if (itemType == UIUtils.FileItemType.Email)
                {
                    fileNamesMails.Add(fileName);
                }
                else if (itemType == UIUtils.FileItemType.OutlookMessage)
                {
                    fileNamesMessages.Add(fileName);
                }
            }

            if (fileNamesMails.Any())
            {
                EmlImport imp = new EmlImport(fileNamesMails);
                ImporterJob job = new ImporterJob(UI_base.Import, imp, new DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));

                using (formProgress progressForm = new formProgress(job.Name, job.ImportDataWorker))
                {
                    progressForm.ShowDialog(UIUtils.FindTopLevelForm());
                }
            }

            if (fileNamesMessages.Any())
            {
                MsgImport imp = new MsgImport(fileNamesMessages);
                ImporterJob job = new ImporterJob(UI_base.Import, imp, new DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));

                using (formProgress progressForm = new formProgress(job.Name, job.ImportDataWorker))
                {
                    progressForm.ShowDialog(UIUtils.FindTopLevelForm());
                }
            }
        }
    }
}
