using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailClient.Mail;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Mail;

public partial class CommonOperations
{
	/// <summary>File types that run code when opened; opening one asks first.</summary>
	private static readonly HashSet<string> DangerousExtensions = new(StringComparer.OrdinalIgnoreCase)
	{
		".exe", ".com", ".bat", ".cmd", ".scr", ".pif", ".msi", ".vbs", ".vbe", ".js", ".jse", ".wsf", ".wsh", ".ps1",
		".jar", ".app", ".command", ".sh", ".pkg", ".dmg", ".reg", ".lnk", ".hta", ".cpl",
	};

	/// <summary>The kind of an attachment: a message, a calendar, a contact card, a note, or other.</summary>
	public static UIUtils.FileItemType GetAttachmentType(Attachment attachment)
	{
		if (attachment == null)
			return UIUtils.FileItemType.Unknown;
		var type = UIUtils.GetItemType(attachment.FileName);
		if (type != UIUtils.FileItemType.Unknown)
			return type;
		switch (attachment.MimeType?.ToLowerInvariant())
		{
			case "message/rfc822":
				return UIUtils.FileItemType.Email;
			case "application/vnd.ms-outlook":
				return UIUtils.FileItemType.OutlookMessage;
			case "text/calendar":
				return UIUtils.FileItemType.Ics;
			case "text/vcard":
			case "text/x-vcard":
			case "text/directory":
				return UIUtils.FileItemType.VCard;
			case "text/x-vnote":
				return UIUtils.FileItemType.Note;
			default:
				return UIUtils.FileItemType.Unknown;
		}
	}

	/// <summary>The icon the system shows for files like the attachment.</summary>
	public static Image GetAttachmentIcon(Attachment attachment, IconReader.IconSize size)
		=> IconReader.GetFileIcon(string.IsNullOrEmpty(attachment?.FileName) ? "file" : attachment.FileName, size, false);

	/// <summary>Saves the attachment in a file of its own in the temporary folder and returns the path.</summary>
	private static string SaveToTemporaryFile(Attachment attachment)
	{
		string name = SafeFileName(attachment.FileName ?? attachment.DisplayName, "attachment");
		string path = MailClient.Utils.TemporaryFilesManager.GetTemporaryFileName(name);
		attachment.Save(path);
		return path;
	}

	/// <summary>
	/// Opens an attachment: messages, calendars, contact cards and notes in the program, other
	/// files in their application. A file that runs code asks first, more so when it comes from an
	/// unknown sender.
	/// </summary>
	/// <param name="owner">The window the questions belong to.</param>
	/// <param name="attachment">The attachment.</param>
	/// <param name="senderAddress">Who sent it, or null.</param>
	/// <param name="prepareAttachment">Makes the attachment ready before it is read (downloads it), or null.</param>
	public static void OpenAttachment(IWin32Window owner, Attachment attachment, string senderAddress, Action<Attachment> prepareAttachment = null)
	{
		if (attachment == null)
			return;
		if (!ConfirmOpening(owner, attachment, senderAddress))
			return;
		try
		{
			prepareAttachment?.Invoke(attachment);
			string path = SaveToTemporaryFile(attachment);
			if (!UIUtils.OpenFileIfSupported(owner, path))
				UIUtils.OpenFileInDefaultApp(path);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or InvalidOperationException or System.Net.Http.HttpRequestException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenOpeningFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>Opens several attachments (asking first when there are many).</summary>
	public static void OpenAttachments(IWin32Window owner, IEnumerable<Attachment> attachments, string senderAddress)
	{
		var list = (attachments ?? Enumerable.Empty<Attachment>()).ToList();
		if (list.Count == 0 || !UIUtils.AskMultipleOpening(owner, list.Count))
			return;
		foreach (var attachment in list)
			OpenAttachment(owner, attachment, senderAddress);
	}

	/// <summary>Asks whether to open the attachment or save it, and does that.</summary>
	public static void OpenOrSaveAttachment(IWin32Window owner, Attachment attachment, Action<Attachment> prepareAttachment = null)
	{
		if (attachment == null)
			return;
		var answer = MessageBox.Show(owner,
			$"Do you want to open \"{attachment.DisplayName ?? attachment.FileName}\"? Choose No to save it.",
			attachment.DisplayName ?? attachment.FileName ?? string.Empty, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		if (answer == DialogResult.Yes)
			OpenAttachment(owner, attachment, null, prepareAttachment);
		else if (answer == DialogResult.No)
			SaveAttachment(owner, attachment, null, prepareAttachment);
	}

	/// <summary>
	/// Saves an attachment: into the file given, or into a file the user chooses when
	/// <paramref name="path"/> is null.
	/// </summary>
	public static void SaveAttachment(IWin32Window owner, Attachment attachment, string path, Action<Attachment> prepareAttachment = null)
	{
		if (attachment == null)
			return;
		if (path == null)
		{
			using var dialog = new SaveFileDialog
			{
				FileName = SafeFileName(attachment.FileName ?? attachment.DisplayName, "attachment"),
				Filter = "All files (*.*)|*.*",
				OverwritePrompt = true,
			};
			if (dialog.ShowDialog(owner) != DialogResult.OK)
				return;
			path = dialog.FileName;
		}
		try
		{
			prepareAttachment?.Invoke(attachment);
			attachment.Save(path);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.Net.Http.HttpRequestException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenSavingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>Saves attachments into a folder the user chooses (one only: into a file the user chooses).</summary>
	public static void SaveAttachments(IWin32Window owner, IEnumerable<Attachment> attachments)
	{
		var list = (attachments ?? Enumerable.Empty<Attachment>()).ToList();
		if (list.Count == 0)
			return;
		if (list.Count == 1)
		{
			SaveAttachment(owner, list[0], null);
			return;
		}
		string folder = ChooseFolder(owner);
		if (folder == null)
			return;
		foreach (var attachment in list)
		{
			string name = SafeFileName(attachment.FileName ?? attachment.DisplayName, "attachment");
			SaveAttachment(owner, attachment, UniquePath(folder, Path.GetFileNameWithoutExtension(name), Path.GetExtension(name)));
		}
	}

	/// <summary>Saves the attachments of a mail.</summary>
	public static void SaveAttachments(IWin32Window owner, IMail mail)
	{
		SaveAttachments(owner, mail.Attachments);
	}

	/// <summary>Saves the attachments of several mails (a conversation) together.</summary>
	public static void SaveAttachments(IWin32Window owner, IEnumerable<IMail> mails)
	{
		SaveAttachments(owner, mails.SelectMany(m => m.Attachments));
	}

	/// <summary>
	/// Shows attachments quickly: one the program shows itself opens in it; others in the system's
	/// quick look (macOS) or their application. True when something was shown.
	/// </summary>
	public static bool PreviewAttachments(IWin32Window owner, List<Attachment> attachments)
	{
		if (attachments == null || attachments.Count == 0)
			return false;
		try
		{
			var paths = attachments.Select(SaveToTemporaryFile).ToList();
			if (paths.Count == 1 && UIUtils.OpenFileIfSupported(owner, paths[0]))
				return true;

			if (Environment.OSVersion.Platform == PlatformID.Unix && File.Exists("/usr/bin/qlmanage"))
			{
				var start = new ProcessStartInfo("/usr/bin/qlmanage") { UseShellExecute = false, CreateNoWindow = true };
				start.Arguments = "-p " + string.Join(" ", paths.Select(p => "\"" + p.Replace("\"", "\\\"") + "\""));
				Process.Start(start);
				return true;
			}

			foreach (var path in paths)
				UIUtils.OpenFileInDefaultApp(path);
			return true;
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.ComponentModel.Win32Exception or System.Net.Http.HttpRequestException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenOpeningFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}

	/// <summary>True unless the attachment runs code and the user does not want it opened.</summary>
	private static bool ConfirmOpening(IWin32Window owner, Attachment attachment, string senderAddress)
	{
		string extension = Path.GetExtension(attachment.FileName ?? string.Empty);
		if (!DangerousExtensions.Contains(extension))
			return true;
		bool knownSender = !string.IsNullOrEmpty(senderAddress) && IsUnsafeContentWhitelistedContact(senderAddress);
		string text = $"\"{attachment.DisplayName ?? attachment.FileName}\" is a program or script and can harm your computer."
			+ (knownSender ? string.Empty : " It comes from a sender who is not in your contacts.")
			+ " Open it anyway?";
		return MessageBox.Show(owner, text, attachment.DisplayName ?? attachment.FileName ?? string.Empty,
			MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
	}
}
