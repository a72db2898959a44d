using System.Windows.Forms;
using AppKit;
using MailClient.Common.UI;
using MailClient.Import;
using MailClient.Import.Mbox;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.UI.Forms;

namespace MailClient.UI;

public class UIUtils
{
	/// <summary>The main window of the application (null while there is none).</summary>
	public static formMain? FindMainForm()
		=> Program.Context?.MainForm as formMain ?? Application.OpenForms.OfType<formMain>().FirstOrDefault();

	/// <summary>Brings the application to the front, with its main window shown.</summary>
	public static void ActivateApplication()
	{
		NSRunningApplication.CurrentApplication.Activate(NSApplicationActivationOptions.ActivateIgnoringOtherApps);
		FindMainForm()?.Restore();
	}

	/// <summary>The contact folder new contacts go to: the default account's, else the local contacts.</summary>
	public static Folder? GetDefaultFolderContact() => GetDefaultFolder(SpecialFolderType.Contact) ?? GetDefaultFolder(SpecialFolderType.LocalContacts);

	private static Folder? GetDefaultFolder(SpecialFolderType type)
		=> Program.AccountManager.DefaultLocalAccount.GetSpecialFolder(type)
			?? Program.AccountManager.FallbackMailAccount.GetSpecialFolder(type);

	/// <summary>Opens a new message window, filled from the mailto address (address, subject, body...) when one is given.</summary>
	public static formSendMail ShowNewMessage(string? mailto = null, formMain? mainForm = null)
	{
		formSendMail form = formSendMail.CreateNew(mailto ?? string.Empty, null);
		form.Show();
		return form;
	}

	/// <summary>Opens a new message window for the mailto address; with <paramref name="activateApplication"/> the application comes to the front too.</summary>
	public static formSendMail ShowNewMessage(string mailto, bool activateApplication)
	{
		formSendMail form = ShowNewMessage(mailto, (formMain?)null);
		if (activateApplication)
			ActivateApplication();
		return form;
	}

	/// <summary>Opens a new event in the default calendar, at the next full hour.</summary>
	public static void ShowNewEvent()
	{
		DateTime now = DateTime.Now;
		formEvent.ShowEventForm(GetDefaultFolder(SpecialFolderType.Calendar), new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(1), false);
	}

	/// <summary>Opens a new task in the default task folder.</summary>
	public static void ShowNewTask() => formTask.ShowTaskForm(GetDefaultFolder(SpecialFolderType.Task));

	/// <summary>Opens a new contact in the default contact folder.</summary>
	public static void ShowNewContact() => formContact.ShowContactForm(GetDefaultFolderContact());

	/// <summary>Opens a main window on the notes, where the new note is written.</summary>
	public static void ShowNewNote() => formMain.CreateNew(ItemType.Note, (Folder)null).Show();

	/// <summary>Opens a main window on the chat, where the new message is written.</summary>
	public static void ShowNewChatMessage(Form? mainForm) => formMain.CreateNew(ItemType.Chat, (Folder)null).Show(mainForm);

	/// <summary>Opens a file given to the application: a message file in a message window, an HTML file as a new message.</summary>
	public static void OpenFile(string fileName)
	{
		string extension = Path.GetExtension(fileName).ToLowerInvariant();
		if (extension == ".eml" || extension == ".emlx" || extension == ".mht")
			OpenMessage(fileName);
		else if (extension == ".htm" || extension == ".html")
			formSendMail.CreateNewFromFile(fileName).Show();
		else
			MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.ErrorWhenOpeningFile + fileName, Application.ProductName ?? BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Error);
	}

	public static void OpenFiles(string[] fileNames)
	{
		foreach (string fileName in fileNames)
			OpenFile(fileName);
	}

	/// <summary>Shows the message of a message file (RFC 822) in a message window.</summary>
	public static void OpenMessage(string fileName)
	{
		IMail mail;
		using (var stream = File.OpenRead(fileName))
			mail = new MailParser(stream);
		formMail.ShowMailForm(mail);
	}

	/// <summary>Opens the message another program hands over to be sent (its file) in a new message window.</summary>
	public static void MapiSendMail(string fileName) => formSendMail.CreateNewFromFile(fileName).Show();

	/// <summary>
	/// Imports into the folder (its path or id in an account): a message file as one message, a
	/// folder of mailbox (mbox) files with their folders, in a progress window.
	/// </summary>
	public static void Import(string fileName, string folderPath)
	{
		Folder? folder = Program.AccountManager.AccountsWithFolders.Select(a => a.FolderCache.GetFolder(folderPath)).FirstOrDefault(f => f != null);
		if (folder == null || !(File.Exists(fileName) || Directory.Exists(fileName)))
		{
			MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.InvalidCommandLineParameter);
			return;
		}
		if (File.Exists(fileName))
		{
			new ImportQueue(folder).AddMail(File.ReadAllBytes(fileName), null, true, false);
			return;
		}
		var job = new ImporterJob(MailClient.Resources.UI_base.Import, new MboxImporter(fileName, Path.GetFileName(fileName)), new ImportTargetFolder(folder));
		using var progress = new formProgress(job.Name, job.ImportDataWorker, true);
		progress.ShowDialog(FindMainForm());
	}
}
