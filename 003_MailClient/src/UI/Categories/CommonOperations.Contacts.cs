using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Forms;
using MailClient.Utils;

namespace MailClient.UI.Categories;

/// <summary>
/// What the contact lists do with contacts: save them as vCard files, send them, write to them,
/// move or copy them to another folder.
/// </summary>
public static partial class CommonOperations
{
	/// <summary>Saves a contact as a vCard file the user names.</summary>
	public static void SaveAs(IWin32Window owner, ContactItem contact)
	{
		if (contact != null)
			SaveAs(owner, new[] { contact });
	}

	/// <summary>Saves contacts as one vCard file the user names.</summary>
	public static void SaveAs(IWin32Window owner, IEnumerable contacts)
	{
		var list = (contacts ?? Array.Empty<ContactItem>()).OfType<ContactItem>().ToList();
		if (list.Count == 0)
			return;
		using var dialog = new SaveFileDialog
		{
			Filter = "vCard (*.vcf)|*.vcf|All files (*.*)|*.*",
			DefaultExt = "vcf",
			FileName = MailClient.UI.Mail.CommonOperations.SafeFileName(list.Count == 1 ? list[0].Caption : "contacts", "contacts") + ".vcf",
			OverwritePrompt = true,
		};
		if (dialog.ShowDialog(owner) != DialogResult.OK)
			return;
		var export = new VcfExport(list, dialog.FileName);
		using var progress = new formProgress("Saving contacts", export.ImportDataWorker, false);
		progress.ShowDialog(owner);
	}

	/// <summary>Opens a new message with the contacts attached as vCard files.</summary>
	public static void SendContacts(IEnumerable<ContactItem> contacts)
	{
		var list = (contacts ?? Enumerable.Empty<ContactItem>()).ToList();
		if (list.Count == 0)
			return;
		var files = new List<string>();
		foreach (var contact in list)
		{
			string folder = TemporaryFilesManager.CreateTemporarySubfolder();
			string path = Path.Combine(folder, MailClient.UI.Mail.CommonOperations.SafeFileName(contact.Caption, "contact") + ".vcf");
			using (var writer = new StreamWriter(path, false, new UTF8Encoding(false)))
				contact.GetCard(new Version(3, 0)).WriteTo(writer);
			files.Add(path);
		}
		formSendMail.CreateNewWithAttachments(string.Empty, files, true).Show();
	}

	/// <summary>
	/// Opens a new message to the contacts: to the address given (of the focused contact), or to
	/// the primary addresses of the contacts (the focused one when there are none).
	/// </summary>
	public static void SendEmail(IEnumerable items, ContactItem focused, ContactEmail email)
	{
		if (email != null && focused != null)
		{
			formSendMail.CreateNew(focused, email).Show();
			return;
		}
		var contacts = (items ?? Array.Empty<ContactItem>()).OfType<ContactItem>().Where(BaseCommonOperations.HasMailAddress).ToList();
		if (contacts.Count == 0 && focused != null && BaseCommonOperations.HasMailAddress(focused))
			contacts.Add(focused);
		if (contacts.Count == 0)
			return;
		formSendMail.CreateNew(contacts).Show();
	}

	/// <summary>
	/// Moves (or copies) contacts into a folder; without a folder the user chooses one (starting
	/// at <paramref name="defaultFolder"/>). A move can be undone.
	/// </summary>
	public static void MoveOrCopyToFolder(IWin32Window owner, List<ContactItem> contacts, Folder targetFolder, bool move, Folder defaultFolder)
	{
		if (contacts == null || contacts.Count == 0)
			return;
		if (targetFolder == null)
		{
			using var picker = new formSelectFolder(new formSelectFolder.FormSelectFolderOptions
			{
				Folder = defaultFolder,
				FolderType = FolderType.Contact,
				DefaultTypeOnly = true,
			});
			if (picker.ShowDialog(owner) != DialogResult.OK || picker.SelectedFolder == null)
				return;
			targetFolder = picker.SelectedFolder;
		}

		if (move)
		{
			MailClient.UI.Commands.BaseMoveToFolderCommandFactory.Create(contacts, targetFolder, null, Program.AccountManager, Program.Settings, Program.LongOperationService)
				.SetUndoIfPossibleAndExecute();
			return;
		}

		var target = targetFolder;
		Program.LongOperationService.InitOperation("Copying contacts", cancellationToken =>
		{
			foreach (var group in contacts.Where(c => c.Folder != null).GroupBy(c => c.Folder))
				group.Key.ContactItems.CopyRange(group.ToList(), target, cancellationToken);
		});
	}
}
